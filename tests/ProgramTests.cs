/*
 * Tests private static members of Program by calling them through reflection, so any exception
 * they throw arrives wrapped in TargetInvocationException. One test checks Describe's text for an
 * exception chain and for null. Another runs ExtractEmbeddedAssets against temp folders left by an
 * earlier run and by a running instance, and a third runs PreloadNativeEngine on an empty folder.
 */
using System;
using System.IO;
using System.Reflection;
using LiteGridTurbo.DemoShell;
using Xunit;

namespace LiteGridTurbo.DemoShell.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Looks up a non-public static method by name only, so a renamed or overloaded method
        /// makes GetMethod return null or throw AmbiguousMatchException.
        /// </summary>
        static object CallPrivate(string name, params object[] args)
        {
            var method = typeof(Program).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
            return method.Invoke(null, args);
        }

        [Fact]
        public void Describe_WritesEveryExceptionOfTheInnerChain()
        {
            var ex = new InvalidOperationException("outer", new ArgumentException("inner"));

            string text = (string)CallPrivate("Describe", ex);

            // Neither exception was thrown, so their stack-trace lines are blank.
            var lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "System.InvalidOperationException: outer", "---", "System.ArgumentException: inner", "---" }, lines);
            // The null goes inside an object array because a bare null would bind to params as a
            // null array rather than as one null argument.
            Assert.Equal("<null exception>", CallPrivate("Describe", new object[] { null }));
        }

        [Fact]
        public void ExtractEmbeddedAssets_UnpacksTheEngineAndSnippetsAndSweepsAnEarlierRunsFolder()
        {
            string leftover = Path.Combine(Path.GetTempPath(), "LiteGridTurboDemo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(leftover);
            File.WriteAllText(Path.Combine(leftover, "TurboDemoCore.dll"), "stale");
            // A running instance holds its engine open, and its snippets must survive this start.
            string running = Path.Combine(Path.GetTempPath(), "LiteGridTurboDemo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(running);
            File.WriteAllText(Path.Combine(running, "Grid.bas"), "' snippet");
            // On Windows this open handle blocks deleting the file, so the sweep has to leave this
            // folder and its snippet in place.
            var loadedEngine = new FileStream(Path.Combine(running, "TurboDemoCore.dll"), FileMode.Create, FileAccess.ReadWrite, FileShare.Read);

            string assetsDir = (string)CallPrivate("ExtractEmbeddedAssets");
            try
            {
                Assert.False(Directory.Exists(leftover));
                Assert.True(File.Exists(Path.Combine(running, "Grid.bas")));
                Assert.StartsWith(Path.Combine(Path.GetTempPath(), "LiteGridTurboDemo_"), assetsDir);
                byte[] engine = File.ReadAllBytes(Path.Combine(assetsDir, "TurboDemoCore.dll"));
                // The extracted engine must start with the PE signature MZ, which the stale text
                // written into the leftover folder does not.
                Assert.Equal("MZ", System.Text.Encoding.ASCII.GetString(engine, 0, 2));
                // The Show Code pane reads each module's snippet from the same place.
                foreach (var module in ModuleCatalog.All)
                    if (module.VbaFile != null)
                        Assert.True(File.Exists(Path.Combine(assetsDir, "vba_snippets", module.VbaFile)), module.VbaFile);
            }
            finally
            {
                // The handle is closed first, since Directory.Delete would fail on the locked
                // engine file.
                loadedEngine.Dispose();
                Directory.Delete(running, true);
                Directory.Delete(assetsDir, true);
            }
        }

        [Fact]
        public void PreloadNativeEngine_RefusesAFolderWithoutTheEngine()
        {
            string emptyDir = Path.Combine(Path.GetTempPath(), "preload_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(emptyDir);
            try
            {
                // Reflection wraps the method's FileNotFoundException in
                // TargetInvocationException, so the real failure is checked through
                // InnerException.
                var ex = Assert.Throws<TargetInvocationException>(() => CallPrivate("PreloadNativeEngine", emptyDir));
                Assert.IsType<FileNotFoundException>(ex.InnerException);
            }
            finally
            {
                Directory.Delete(emptyDir, true);
            }
        }
    }
}
