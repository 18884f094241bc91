using System;
using System.Windows.Forms;

namespace PDF_Signer_Icon
{
    /// <summary>
    /// Modal dialog for the licence key; OK stores the key in conf.regkey.
    /// </summary>
    public class KeyInsert : Form
    {
        private Configuration conf;
        private TextBox tbKey;

        public KeyInsert(Configuration inConf)
        {
            conf = inConf;
            Text = "Vložit licenci";
            ClientSize = new System.Drawing.Size(320, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            tbKey = new TextBox { Location = new System.Drawing.Point(10, 10), Width = 300, Text = conf.regkey };
            Button btnOK = new Button { Location = new System.Drawing.Point(235, 40), Text = "OK", DialogResult = DialogResult.OK };
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.Add(tbKey);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            conf.regkey = tbKey.Text;
            Close();
        }
    }
}
