using BRALABEX.ViewModel;

namespace BRALABEX.Utils
{
    /// <summary>
    /// The end that the clean-up steps share.
    /// </summary>
    internal static class StepResult
    {
        /// <summary>
        /// Records the step's outcome in the XML log, adds its share to the progress bar and
        /// returns 1 when errorDetail is empty, 0 otherwise.
        /// </summary>
        internal static int Finish(MainWindowVM obj, int percentageParameter, string stepName, string errorDetail)
        {
            bool success = errorDetail.Length == 0;
            HPPTUXMLLogging.WriteStepResult(stepName, success, errorDetail);
            obj.ProgressBarValue += percentageParameter;
            return success ? 1 : 0;
        }
    }
}
