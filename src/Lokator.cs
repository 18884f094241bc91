using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Signer_Icon
{
    /// <summary>
    /// A page-shaped area; a click stores the stamp position in conf.signposX / conf.signposY as
    /// thousandths of the page, counted from the bottom-left corner.
    /// </summary>
    public class Lokator : Form
    {
        private Configuration conf;
        private Panel page;

        public Lokator(Configuration inConf)
        {
            conf = inConf;
            Text = "Umístění podpisu";
            ClientSize = new Size(230, 314);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // A4 proportions, 210 x 297
            page = new Panel { Location = new Point(10, 10), Size = new Size(210, 297), BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle };
            page.MouseClick += new MouseEventHandler(page_MouseClick);
            Controls.Add(page);
        }

        private void page_MouseClick(object sender, MouseEventArgs e)
        {
            conf.signposX = e.X * 1000 / page.ClientSize.Width;
            conf.signposY = (page.ClientSize.Height - e.Y) * 1000 / page.ClientSize.Height;
            Close();
        }
    }
}
