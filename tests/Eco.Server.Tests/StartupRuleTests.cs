/*
 * Checks rules applied before the server starts. One is how CommandLine tells switches from
 * values, with lookups that ignore case. The other is how ExceptionUtils finds a PluginError
 * nested in an exception tree.
 */
using Eco.Core.Plugins;
using Eco.Core.Utils;
using Eco.Shared.Utils;
using Xunit;

namespace Eco.Server.Tests
{
    public class StartupRuleTests
    {
        [Fact]
        public void CommandLineReadsBothValueFormsAndSwitches()
        {
            CommandLine.SetCmdLine(new[] { "Eco.Server.exe", "-parentPID", "42", "-testmode=ci", "-nogui", "-errorlog", "-consoleIPC" });
            StartupInfo info = StartupInfo.FromCommandLine();
            // The switch was given as -parentPID, so this lookup shows that names match regardless
            // of case.
            Assert.Equal("42", CommandLine.GetValueArg("parentpid"));
            Assert.Equal("ci", info.TestMode);
            Assert.Null(CommandLine.GetValueArg("errorlog"));   // followed by another switch, so it has no value
            Assert.True(CommandLine.GetValuelessArg("consoleIPC"));
            // The program name at index 0 is not read as a switch.
            Assert.False(CommandLine.GetValuelessArg("Eco.Server.exe"));
            Assert.False(info.GenerateDefault);
        }

        [Fact]
        public void AnAbsolutePathAfterASwitchIsItsValue()
        {
            // A value that starts with '/' is still taken as the value of the switch before it,
            // not as a new switch.
            CommandLine.SetCmdLine(new[] { "Eco.Server.exe", "-errorlog", "/tmp/err.log", "-nogui" });
            Assert.Equal("/tmp/err.log", CommandLine.GetValueArg("errorlog"));
            Assert.True(CommandLine.GetValuelessArg("nogui"));
        }

        [Fact]
        public void PluginErrorIsFoundInsideAggregatesAndInnerExceptions()
        {
            var taken = new AddressTakenError(null, new Shared.Localization.LocString("port"));
            var wrapped = new AggregateException(new InvalidOperationException("other"), new Exception("outer", taken));
            // The error is found two levels down, as the InnerException of the aggregate's second
            // inner exception; the aggregate's first inner exception is passed over.
            Assert.True(ExceptionUtils.TryFindExceptionOfType<PluginError>(wrapped, out var found));
            Assert.Same(taken, found);
            Assert.False(ExceptionUtils.TryFindExceptionOfType<PluginError>(new AggregateException(new Exception("x")), out _));
        }
    }
}
