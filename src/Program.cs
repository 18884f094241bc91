using System;
using System.Windows.Forms;

namespace PDF_Signer_Icon
{
    static class Program
    {
        /// <summary>
        /// The main entry point; Main reads the command line itself.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main(args));
        }
    }
}
