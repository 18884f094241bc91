using System.Windows.Forms;

namespace PDF_Signer_Icon
{
    /// <summary>
    /// Licence check. Stand-in: the key algorithm is not part of this program's sources, so every
    /// key is refused. It writes the licence status into the text box and returns false.
    /// </summary>
    public static class KeyValidator
    {
        public static bool ValidateKey(TextBox tbStatus, Configuration conf)
        {
            if (string.IsNullOrEmpty(conf.regkey))
            {
                tbStatus.Text = "Licence: nebyl zadán licenční klíč.";
            }
            else
            {
                tbStatus.Text = "Licence: klíč " + conf.regkey + " není platný.";
            }
            return false;
        }
    }
}
