using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace LiteGridTurbo.DemoShell
{
    /// <summary>
    /// WPF entry point. Owns the real <see cref="Application"/> object and sets up the shared
    /// native engine (see <see cref="NativeMethods.LoadLibraryW"/> below for why this has to happen
    /// before the first window is constructed) that the <see cref="MainWindow"/> demo modules
    /// run against.
    /// </summary>
    public static class Program
    {
        // Diagnostics line of defence that survives even when the process dies from a native
        // fatal (access violation, stack overflow, etc.) that neither DispatcherUnhandledException
        // nor AppDomain.UnhandledException can see: the app calls into a native engine, so those
        // are the dominant real-world failure path, not managed exceptions.
        static void Trace(string s)
        {
            // Trace must never throw, because it is called from startup paths. A failed write is
            // dropped without notice.
            try { File.AppendAllText(TracePath, DateTime.Now.ToString("HH:mm:ss.fff") + "  [Program] " + s + Environment.NewLine); }
            catch { }
        }
        const string AssetPrefix = "Assets\\";
        const string TempFolderPrefix = "LiteGridTurboDemo_";

        public static string AssetsDir { get; private set; }
        public static readonly string TracePath = Path.Combine(Path.GetTempPath(), "LiteGridTurboDemo_trace.log");

        [STAThread]
        public static int Main(string[] args)
        {
            Trace("Main() entered, argc=" + args.Length + " args=[" + string.Join("|", args) + "]");
            string dumpPath = null;
            // The loop stops one short of the end so args[i + 1] always exists. A trailing
            // "--crashdump" with no path after it is ignored, and if the flag is given more than
            // once the last one wins.
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--crashdump") dumpPath = args[i + 1];

            try
            {
                AssetsDir = ExtractEmbeddedAssets();
                Trace("assets extracted to " + AssetsDir);
                PreloadNativeEngine(AssetsDir);
                Trace("native engine preloaded");
            }
            catch (Exception ex)
            {
                Trace("asset extraction/preload FAILED: " + ex);
                MessageBox.Show(
                    "LiteGrid Turbo Demo could not unpack its own files into your Temp folder:\r\n\r\n" +
                    ex.Message +
                    "\r\n\r\nMake sure your user account can write to " + Path.GetTempPath() + " and try again.",
                    "LiteGrid Turbo Demo - startup failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                return 1;
            }

            var app = new Application();
            // Without --crashdump no handlers are attached, so unhandled exceptions follow the
            // default WPF behaviour.
            if (dumpPath != null)
            {
                app.DispatcherUnhandledException += (s, e) =>
                {
                    File.WriteAllText(dumpPath, Describe(e.Exception));
                    // The exception is marked handled and the app then shuts down with exit code
                    // 2. This keeps the crash apart from a startup failure (1) and from the code
                    // returned by app.Run.
                    e.Handled = true;
                    Application.Current.Shutdown(2);
                };
                AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                {
                    // This handler cannot stop the process from ending. It only records the
                    // exception, and ExceptionObject may not be an Exception, which is why
                    // Describe accepts null.
                    File.WriteAllText(dumpPath, Describe(e.ExceptionObject as Exception) + "\n[from AppDomain.UnhandledException]");
                };
            }

            Trace("about to construct MainWindow");
            var win = new MainWindow(args);
            Trace("MainWindow constructed; calling app.Run(win)");
            int rc = app.Run(win);
            Trace("app.Run returned " + rc);
            // The folder is removed only after app.Run returns. If the process dies before that,
            // the folder is left for CleanupOrphanedAssetFolders on the next start.
            TryDeleteDirectory(AssetsDir);
            return rc;
        }

        /// <summary>
        /// Creates a fresh per-process temp folder and copies every embedded asset (the native DLL
        /// and the Show Code snippets) into it, preserving the
        /// relative layout from the embedded resource name. Resource names are
        /// <c>Assets\&lt;relative&gt;</c> - e.g. <c>Assets\TurboDemoCore.dll</c> becomes
        /// <c>%TEMP%\LiteGridTurboDemo_&lt;guid&gt;\TurboDemoCore.dll</c>, where
        /// <see cref="PreloadNativeEngine"/> looks for it.
        /// </summary>
        static string ExtractEmbeddedAssets()
        {
            // This runs before the new folder is created, so this run's own folder is never swept.
            // A folder still locked by another running instance fails to delete and is kept.
            CleanupOrphanedAssetFolders();
            // Only the first 8 hex digits of a fresh GUID name the folder, so a clash is possible
            // but unlikely. The LiteGridTurboDemo_ prefix is what lets a later run find this
            // folder and delete it.
            string root = Path.Combine(Path.GetTempPath(), TempFolderPrefix + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(root);
            var asm = Assembly.GetExecutingAssembly();
            int written = 0;
            foreach (string resourceName in asm.GetManifestResourceNames())
            {
                // The resource name has to start with the literal "Assets\" text, compared
                // ordinally. Names that don't match are skipped, and if none match at all the
                // method throws below.
                if (!resourceName.StartsWith(AssetPrefix, StringComparison.Ordinal))
                    continue;
                string rel = resourceName.Substring(AssetPrefix.Length);
                string dest = Path.Combine(root, rel);
                // The relative part can hold subfolders (for example vba_snippets\...), so
                // parent folders are created before each file is written.
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                using (Stream src = asm.GetManifestResourceStream(resourceName))
                using (FileStream dst = File.Create(dest))
                {
                    // File.Create has already made an empty file by the time this check runs, so a
                    // null stream leaves a zero-byte file behind. The whole folder is then left
                    // for the next run's cleanup.
                    if (src == null) throw new InvalidOperationException("Embedded resource stream came back null: " + resourceName);
                    src.CopyTo(dst);
                }
                written++;
            }
            if (written == 0)
                throw new InvalidOperationException("No embedded assets found (expected resources under \"" + AssetPrefix + "\") - the exe was built without them.");
            return root;
        }

        /// <summary>
        /// Preloads the native engine by full path <b>before</b> any window is constructed. The
        /// <see cref="NativeMethods"/> entries P/Invoke
        /// <c>[DllImport("TurboDemoCore.dll")]</c> with a bare file name. The CLR's native-library
        /// resolver will accept an <i>already loaded</i> native module, so doing this explicit load
        /// up front makes every later DllImport resolve against our extracted copy instead of
        /// relying on the process CWD or <c>SetDllDirectory</c>.
        ///
        /// The DLL was dynamically linking the MSVC runtime (a separate, stricter dependency), so
        /// a missing x64 Visual C++ 2015+ runtime aborts the process at load time - the native
        /// side now links the runtime statically so that no
        /// longer applies, but a failed/blocked load here is still the #1 suspect if the process
        /// dies immediately with no managed exception.
        /// </summary>
        static void PreloadNativeEngine(string assetsDir)
        {
            string path = Path.Combine(assetsDir, NativeMethods.Dll);
            if (!File.Exists(path))
                throw new FileNotFoundException("Expected the extracted native engine here: " + path, path);
            // This has to run before MainWindow is built. Any DllImport of the bare
            // "TurboDemoCore.dll" issued before this load would be resolved by the normal search
            // path instead of this copy.
            IntPtr h = NativeMethods.LoadLibraryW(path);
            if (h == IntPtr.Zero)
            {
                // GetLastWin32Error only holds this call's error code if the import sets
                // SetLastError. It must be read right away, before any other interop call can
                // overwrite it.
                int err = Marshal.GetLastWin32Error();
                throw new InvalidOperationException(
                    "LoadLibraryW failed for " + path + " (Win32 error " + err + "). " +
                    "A missing Visual C++ runtime is NOT the cause (this DLL is statically linked) - " +
                    "this usually means antivirus/SmartScreen quarantined the extracted file, " +
                    "or the Temp folder is on a locked-down volume.");
            }
        }

        /// <summary>
        /// Deletes <c>LiteGridTurboDemo_*</c> folders left behind by previous runs that ended
        /// without a clean shutdown (crash, power loss, antivirus killing the process, ...) so the
        /// user's Temp folder doesn't accumulate one copy of the whole native engine per failed run.
        /// Best-effort: anything still locked by a concurrently-running instance is just skipped.
        /// </summary>
        static void CleanupOrphanedAssetFolders()
        {
            try
            {
                foreach (string dir in Directory.GetDirectories(Path.GetTempPath(), TempFolderPrefix + "*"))
                {
                    // A running instance holds its engine loaded, so the DLL can't be opened for
                    // writing; its folder is kept whole, not stripped of every file but the DLL.
                    string engine = Path.Combine(dir, NativeMethods.Dll);
                    try { if (File.Exists(engine)) File.Open(engine, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose(); }
                    catch { continue; }
                    TryDeleteDirectory(dir);
                }
            }
            catch { }
        }

        static void TryDeleteDirectory(string dir)
        {
            if (string.IsNullOrEmpty(dir)) return;
            try { Directory.Delete(dir, true); }
            catch { }
        }

        static string Describe(Exception ex)
        {
            if (ex == null) return "<null exception>";
            var sb = new System.Text.StringBuilder();
            // The loop walks the whole InnerException chain, so a wrapped native-call failure
            // still shows its innermost cause. Each level is followed by a "---" separator.
            for (var e = ex; e != null; e = e.InnerException)
            {
                sb.AppendLine(e.GetType().FullName + ": " + e.Message);
                sb.AppendLine(e.StackTrace);
                sb.AppendLine("---");
            }
            return sb.ToString();
        }
    }
}
