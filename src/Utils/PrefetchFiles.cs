using BRALABEX.ViewModel;
using HP.OCF.StateData;
using System;
using System.IO;

namespace BRALABEX.Utils
{
    public static class PrefetchFiles
    {
        /// <summary>
        /// Deletes the files in the Windows Prefetch folder.
        /// </summary>
        public static int DeleteAll(MainWindowVM obj, int percentageParameter, StateDataHandler sdHandler)
        {
            string errorDetail = "";
            try
            {
                TemporaryFiles.DeleteContents(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Prefetch"), false);
            }
            catch (Exception ex)
            {
                errorDetail = "Prefetch files: " + ex.Message;
            }
            return StepResult.Finish(obj, percentageParameter, "PrefetchFiles", errorDetail);
        }
    }
}
