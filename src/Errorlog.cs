using System;
using System.IO;
using System.Windows.Forms;

namespace PDF_Signer_Icon
{
    /// <summary>
    /// Appends dated lines to errorlog.txt in the user's application-data folder.
    /// </summary>
    public static class Errorlog
    {
        public static void Log(string message)
        {
            try
            {
                string logFile = Path.Combine(Application.UserAppDataPath, "errorlog.txt");
                File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
            catch (Exception)
            {
                // the log must never stop the program
            }
        }
    }
}
