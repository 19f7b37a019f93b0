using BRALABEX.Utils;
using Xunit;

namespace BRALABEX.Tests
{
    public class CommandLineParserTests
    {
        [Fact]
        public void EveryOptionIsRead()
        {
            CommandLineParser.Parse(new[] { "/SILENT", "/optionaltasks:crb,cwb", "/statedata", "/verbose", "/sessionid:42", "/source:tool", "/context:a:b" });

            Assert.True(CommandLineParser.IsSilentMode);
            Assert.Equal("crb,cwb", CommandLineParser.OptionalTasks);
            Assert.True(CommandLineParser.IsStateDataEnabled);
            Assert.True(CommandLineParser.IsVerboseMode);
            Assert.Equal("42", CommandLineParser.SessionId);
            Assert.Equal("tool", CommandLineParser.Source);
            Assert.Equal("a:b", CommandLineParser.Context);
        }

        [Fact]
        public void NoArgumentsGiveNotSilentAndEmptyStrings()
        {
            CommandLineParser.Parse(new[] { "/silent", "/sessionid:42" });
            CommandLineParser.Parse(new string[0]);

            Assert.False(CommandLineParser.IsSilentMode);
            Assert.Equal("", CommandLineParser.OptionalTasks);
            Assert.Equal("", CommandLineParser.SessionId);
            Assert.Equal("", CommandLineParser.Source);
            Assert.Equal("", CommandLineParser.Context);
        }
    }
}
