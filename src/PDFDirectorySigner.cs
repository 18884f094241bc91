/*
 * Signs each PDF file at the top level of a directory in turn, building a new PDFSigner for every
 * file from the shared configuration and updating a text box and progress bar between files. A
 * file that fails to sign sets the result to false without stopping the loop, while an exception
 * ends the batch with a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PDF_Signer_Icon;



namespace PDF_Signer_Icon
{
    class PDFDirectorySigner
    {
        public static bool SignDirectory(DirectoryInfo indir, ProgressBar pb, TextBox tb, bool backupFiles, Configuration conf, int posX, int posY, bool Encrypt, string EncryptOwnerPass, string EncryptUserPass)
        {
            bool _ret = true;
            try
            {
                FileInfo[] pdfFiles = indir.GetFiles("*.pdf");

                // Integer division spreads 85 progress units over the files, so 4 files add 21
                // each (84 in all). With more than 85 files the step is 0, and an empty directory
                // skips the division.
                int progressStep = pdfFiles.Length > 0 ? 85 / pdfFiles.Length : 0;

                foreach (FileInfo fi in pdfFiles)
                {
                    tb.Text = "Signing: " + fi.Name;
                    tb.Update();
                    PDFSigner ps = new PDFSigner(conf.certID, conf.reason, conf.location, conf.contact, conf.visiblesign, conf.signfirstpage, posX, posY, conf.signBackground, conf.signImgPath, conf.signImgHeight, conf.signImgWidth, backupFiles, conf.TSA, conf.TSAurl, conf.TSAusername, conf.TSApassword, conf.signtype, Encrypt, EncryptOwnerPass, EncryptUserPass);

                    if (backupFiles)
                    {
                        if (!ps.SignPDF(fi))
                        {
                            _ret = false;
                        }
                    }
                    else
                    {
                        if (!ps.SignPDFnobak(fi))
                        {
                            _ret = false;
                        }
                    }
                    pb.Value = pb.Value + progressStep;
                    pb.Update();
                    pb.Parent.Update();
                    ps.Dispose();
                    // Signing runs on the UI thread, so DoEvents lets the form repaint and handle
                    // input between files.
                    Application.DoEvents();
                }



            }
            catch (Exception ex)
            {
                MessageBox.Show("Error SignDirectory: " + ex.Message);
                _ret = false;
            }

            return _ret;
        }

    }
}
