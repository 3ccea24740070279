using System;
using System.IO;
using System.Collections.Generic;
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// A class for generating FogBugz reports for error handling.
    /// </summary>
    public static class ErrorReporting
    {
        private static readonly ILog log =
            Log.GetLogger(typeof(ErrorReporting));

        #region Static Methods
        /// <summary>
        /// Saves an error report file to user application data directory.
        /// </summary>
        /// <param name="ex">Exception being handled</param>
        /// <param name="filesToSend">list of files to send with error report</param>
        /// <returns>file path where file should be saved</returns>
        public static string SaveReport(Exception ex, List<string> filesToSend)
        {
            // The path is built from company and product names, so reports from different products
            // stay in separate folders under the user's roaming data.
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                AssemblyHelpers.Company,
                                AssemblyHelpers.Product,
                                "Application Errors");

            // Ensure output directory exists
            Directory.CreateDirectory(directory);

            // The timestamp is the only thing that keeps names unique, so two reports saved within
            // the timestamp's resolution would share one file name.
            string fileName = Path.Combine(directory, String.Format("ProSpect Error {0}.zip", GenTimeStamp()));
            FogBugz.SaveReport("ProSpect", ex, filesToSend, fileName);

            log.Infof("Saved error report to {0}", fileName);

            return fileName;
        }

        /// <summary>
        /// Generates a filename-safe timestamp.
        /// 
        /// This function is used for unique file naming.
        /// 
        /// </summary>
        /// <returns>filename-safe timestamp of the current time</returns>
        private static string GenTimeStamp()
        {
            // Local time is used, so the names follow the machine's clock and time zone.
            return DateTime.Now.ToFileName();
        }
        #endregion
    }
}
