/*
 * Tests the XML step log: each test resets the log, records step outcomes through WriteStepResult,
 * then checks the error detail ReadXML returns.
 */
using BRALABEX.Utils;
using HP.OCF.StateData;
using Xunit;

namespace BRALABEX.Tests
{
    public class XMLLoggingTests
    {
        private static StateDataHandler Handler()
        {
            // Builds a handler from fixed values, mostly empty strings and false flags.
            return new StateDataHandler("", false, false, "", "US", "en", "1.0", "");
        }

        [Fact]
        public void AFailedStepsErrorDetailComesBack()
        {
            // Deleting before creating starts from an empty log, whatever an earlier test left
            // behind.
            HPPTUXMLLogging.DeleteXMLLog();
            HPPTUXMLLogging.CreateXMLLog();
            HPPTUXMLLogging.WriteStepResult("TemporaryFiles", true, "");
            HPPTUXMLLogging.WriteStepResult("PrefetchFiles", false, "Prefetch files: access denied");

            Assert.Equal("Prefetch files: access denied", HPPTUXMLLogging.ReadXML(1, Handler()));
        }

        [Fact]
        public void RecreatingTheLogDropsAnEarlierRunsFailure()
        {
            HPPTUXMLLogging.CreateXMLLog();
            HPPTUXMLLogging.WriteStepResult("RecycleBin", false, "Recycle bin: error");
            HPPTUXMLLogging.ReadXML(1, Handler());

            // After the delete, only the successful step remains, so ReadXML is expected to return
            // an empty string.
            HPPTUXMLLogging.DeleteXMLLog();
            HPPTUXMLLogging.CreateXMLLog();
            HPPTUXMLLogging.WriteStepResult("TemporaryFiles", true, "");

            Assert.Equal("", HPPTUXMLLogging.ReadXML(2, Handler()));
        }
    }
}
