using System;
using System.IO;
using System.Windows.Forms;

namespace Quadaro
{
    static class Error
    {
        /// <summary>
        /// Appends to error.log beside the executable, prefixing each line with the local time. The
        /// file is created on first use.
        /// </summary>
        public static void Log (string Error)
        {
            // Open the log
            TextWriter TW = new StreamWriter(Application.StartupPath + "\\error.log", true);

            // Write the error
            TW.WriteLine("[" + System.DateTime.Now.ToString() + "] " + Error);

            // Close the file
            TW.Close();
        }
    }
}
