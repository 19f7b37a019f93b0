using BRALABEX.ViewModel;
using HP.OCF.StateData;
using System;
using System.IO;

namespace BRALABEX.Utils
{
    public static class TemporaryFiles
    {
        /// <summary>
        /// Deletes the files and folders inside the user's and the Windows temp folders.
        /// </summary>
        public static int DeleteAll(MainWindowVM obj, int percentageParameter, StateDataHandler sdHandler)
        {
            string errorDetail = "";
            foreach (string folder in new[] { Path.GetTempPath(), Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Temp") })
            {
                try
                {
                    DeleteContents(folder, true);
                }
                catch (Exception ex)
                {
                    errorDetail += "Temporary files: " + ex.Message + " ";
                }
            }
            return StepResult.Finish(obj, percentageParameter, "TemporaryFiles", errorDetail.Trim());
        }

        /// <summary>
        /// Deletes the files inside folder and, with withSubfolders, its folders; items in use or
        /// denied are skipped. A linked folder loses only its link.
        /// </summary>
        internal static void DeleteContents(string folder, bool withSubfolders)
        {
            foreach (string file in Directory.GetFiles(folder))
                TryDelete(() => File.Delete(file));
            if (withSubfolders)
                foreach (string subfolder in Directory.GetDirectories(folder))
                    TryDelete(() =>
                    {
                        if (!File.GetAttributes(subfolder).HasFlag(FileAttributes.ReparsePoint))
                            DeleteContents(subfolder, true);
                        Directory.Delete(subfolder);
                    });
        }

        private static void TryDelete(Action delete)
        {
            try
            {
                delete();
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
