using System;
using System.Reflection;
using LiteGridTurbo.DemoShell;
using Xunit;

namespace LiteGridTurbo.DemoShell.Tests
{
    public class ProgramTests
    {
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
            Assert.Equal("<null exception>", CallPrivate("Describe", new object[] { null }));
        }
    }
}
