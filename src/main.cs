using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Deployment.Application;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;
using System.Linq;

namespace PDF_Signer_Icon
{
    public partial class Main : Form
    {
        private Configuration conf;
        X509Certificate2 XCertificate;
        /// <summary>
        /// When true, Main_FormClosing skips saving, so settings changed during a signing run, or a
        /// window that was never set up, are not persisted.
        /// </summary>
        bool processingFile=false;
        bool validLicence = false;
        bool booCommandLinePassword = false;
        string strCommandLinePassword;
        string[] arguments;

        /// <summary>
        /// Arguments are only stored here; all processing happens in Main_Shown.
        /// </summary>
        public Main(string[] args)
        {
            InitializeComponent();
            arguments = args;
        }

        private void Main_Shown(object sender, EventArgs e)
        {
            Errorlog.Log("Spuštění aplikace.");
            conf = new Configuration();
            
            if (arguments.Count() > 0)
            {
                if (arguments[0] == "/createicon")
                {
                    processingFile = true;
                    Application.Exit();
                    return;
                }
            }

            // test if key is correct and show key status
            validLicence = KeyValidator.ValidateKey(tbStatus, conf);

            // if the program is run from the command line with password info, get the password
            if (arguments.Count() == 3 && arguments[1] == "-password")
            {
                booCommandLinePassword = true;
                strCommandLinePassword = arguments[2];
            }

            // If no certificate can be loaded, neither the configurator nor signing runs, and
            // closing the unset window keeps the stored settings.
            if (!LoadCertificate())
            {
                processingFile = true;
                return;
            }

            //Setup the form with options according to last used configuration
            SetupForm();

            // run the configurator
            if (arguments.Count() == 0)
            {
                processingFile = false;
                Configurator();
            }
            else
            {
                // or sign the file
                processingFile = true;
                ProcessFile(arguments);
            }
        }

        /// <summary>
        /// load selected certificate
        /// </summary>
        /// <returns></returns>
        private bool LoadCertificate()
        {
            try
            {
                XCertificate = null;
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection collection = store.Certificates;
                // An empty store is only reported here; the failure itself surfaces in the catch
                // below.
                if (collection.Count == 0)
                {
                    MessageBox.Show("V osobním úložišti uživatele nebyl nalezen žádný certifikát. Prosím nainstalujte vhodný certifikát do osobního úložiště certifikátů operačního systému Windows.");
                    Errorlog.Log("V osobním úložišti uživatele nebyl nalezen žádný certifikát.");
                }

                // certID is a position in the store, not an identity. If certificates were removed
                // and the index is now past the end, the first certificate is used. With an empty
                // store, collection[0] below throws and the catch returns false.
                if (collection.Count <= conf.certID)
                {
                    conf.certID = 0;
                    Errorlog.Log("Vynulování čísla předvoleného certifikátu");
                }

                XCertificate = new X509Certificate2();

                XCertificate = collection[conf.certID];
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Problém s nahrátím certifikátu: " + e.Message, "PDF Signer Icon", MessageBoxButtons.OK);
                Errorlog.Log("Problém s nahrátím certifikátu: " + e.Message);
                return false;
            }
        }

        // prepare configurable form items for operation
        private void SetupForm()
        {
            // enable TSA url setting
            tbTSAURL.Enabled = true;

            tbReason.Text = conf.reason;
            tbContact.Text = conf.contact;
            tbLocation.Text = conf.location;
            chkBackup.Checked = conf.createbackup;
            chkVisibleSign.Checked = conf.visiblesign;
            // A signtype other than 0 or 1 leaves the checkbox unchanged.
            if (conf.signtype == 0) chkPades.Checked = false;
            if (conf.signtype == 1) chkPades.Checked = true;
            if (conf.signfirstpage) 
            { 
                rbPageFirst.Checked = true; 
                rbPageLast.Checked = false; 
            }
            else                    
            { 
                rbPageFirst.Checked = false; 
                rbPageLast.Checked = true; 
            }
            switch (conf.signposition) {
                case (int)SignPosition.UpLeft: rbUpLeft.Checked = true; break;
                case (int)SignPosition.UpRight: rbUpRight.Checked = true; break;
                case (int)SignPosition.DownLeft: rbDownLeft.Checked = true; break;
                case (int)SignPosition.DownRight: rbDownRight.Checked = true; break;
                case (int)SignPosition.Custom: rbCustomPosition.Checked = true; break;
                case (int)SignPosition.Coord: rbCoord.Checked = true; break;
                default: rbUpLeft.Checked = true; break;
            }
            tbPosX.Text = conf.signposX.ToString();
            tbPosY.Text = conf.signposY.ToString();
            chkSignBackground.Checked = conf.signBackground;
            labelVersion.Text = "Verze: " + conf.version;

            // Returning here leaves the certificate labels, TSA and encryption fields as they
            // were.
            if (XCertificate == null)
            {
                MessageBox.Show("Nepodařilo se načíst certifikát.", "PDF Signer Icon", MessageBoxButtons.OK);
                Errorlog.Log("Nepodařilo se načíst certifikát."); 
                return;
            }

            // Certificate validity
            lblPlatnost.Text = XCertificate.GetExpirationDateString();
            // The string is formatted and parsed with the same current culture, so the round trip
            // matches.
            DateTime expirationDate = DateTime.Parse(XCertificate.GetExpirationDateString());

            if (expirationDate <= DateTime.Now)
            {
                lblPlatnost.ForeColor = System.Drawing.Color.Red;
                MessageBox.Show("Platnost vybraného podpisového certifikátu vypršela.", "PDF Signer Icon", MessageBoxButtons.OK);
                Errorlog.Log("Platnost vybraného podpisového certifikátu vypršela.");

            }
            else
            {
                TimeSpan ts = expirationDate - DateTime.Now;
                lblPlatnost.Text += " (vyprší za " + ts.Days.ToString() + " dní)";

                // ts.Days counts whole days only, so 31.9 days left shows as 31 and is coloured
                // blue.
                if (ts.Days < 32)
                {
                    lblPlatnost.ForeColor = System.Drawing.Color.Blue;
                }
                else
                {
                    lblPlatnost.ForeColor = System.Drawing.Color.Green;
                }
            }

            // Certificate usage and QSCD (Qualified Signature Creation Device)
            bool isSigningCert = false;
            foreach (X509Extension extension in XCertificate.Extensions)
            {
                if (extension.Oid.Value == "2.5.29.15") // always get oid from inspection of the certificate 
                {

                    X509KeyUsageExtension key_usage = (X509KeyUsageExtension)extension;
                    isSigningCert = ((key_usage.KeyUsages & X509KeyUsageFlags.DigitalSignature) == X509KeyUsageFlags.DigitalSignature);
                }
            }

            // identify the state of issuance of the certificate; Only a qualified certificate can be used to produce a qualified signature (Act No. 297/2016 Coll. on trust services).
            string issuer = XCertificate.Issuer;
            // The issuer is matched on its name text alone, and any single match sets the flag.
            // Contains is case-sensitive, which is why both the "cn=" and "CN=" spellings are
            // listed.
            bool isIssuerQualified = false;
            if (issuer == "CN=PostSignum Qualified CA, O=\"Česká pošta, s.p. [IČ 47114983]\", C=CZ") isIssuerQualified = true;
            if (issuer == "cn=PostSignum Qualified CA 2, o=Česká pošta, s.p. [IČ 47114983], C=CZ") isIssuerQualified = true;
            if (issuer.Contains("PostSignum Qualified CA")) isIssuerQualified = true;
            if (issuer == "OU=I.CA - Accredited Provider of Certification Services, O=\"První certifikační autorita, a.s.\", CN=\"I.CA - Qualified Certification Authority, 09/2009\", C=CZ") isIssuerQualified = true;
            if (issuer.Contains("I.CA")) isIssuerQualified = true;
            if (issuer.Contains("cn=ACAeID2 - Qualified Issuing Certificate")) isIssuerQualified = true;
            if (issuer.Contains("CN=ACAeID2 - Qualified Issuing Certificate")) isIssuerQualified = true;

            // Display of the certificate and its status
            if (isSigningCert)
            {
                if (isIssuerQualified)
                {
                    lblDruh.Text = "Určený k podpisu. Kvalifikovaný.";
                    lblDruh.ForeColor = System.Drawing.Color.Green;
                }
                else
                {
                    lblDruh.Text = "Určený k podpisu. Není kvalifikovaný.";
                    lblDruh.ForeColor = System.Drawing.Color.Blue;
                }
            }
            else
            {
                lblDruh.Text = "Není určený k podpisu.";
                lblDruh.ForeColor = System.Drawing.Color.Red;
            }

            // TSA
            chkTSA.Checked = conf.TSA;
            // Setting a radio button here fires its CheckedChanged handler, and
            // TimestampTypeChanged overwrites the URL and credential boxes with presets. That is
            // why the saved TSA values are assigned only after this switch. A TSAtype outside 0–2
            // leaves the designer default (test) checked.
            switch (conf.TSAtype)
            {
                case 0: rbTimestampTest.Checked = true;
                    rbTimestampCom.Checked = false;
                    rbTimestampBal.Checked = false;
                    break;
                case 1: rbTimestampTest.Checked = false;
                    rbTimestampCom.Checked = true;
                    rbTimestampBal.Checked = false;
                    break;
                case 2: rbTimestampTest.Checked = false;
                    rbTimestampCom.Checked = false;
                    rbTimestampBal.Checked = true;
                    break;
            }
            tbTSAURL.Text = conf.TSAurl;
            tbTSAusername.Text = conf.TSAusername;
            tbTSApassword.Text = conf.TSApassword;

            //Encryption
            chkEncrypt.Checked = conf.Encrypt;
            tbEncryptOwnerPass.Text = conf.EncryptOwnerPass;
            tbEncryptUserPass.Text = conf.EncryptUserPass;                

            // Tooltip for main form items
            string CustomPositionExplain = "První hodnota určuje pozici na horizontální ose, druhá na vertikální ose. Přibližný použitelný rozsah pro dokument velikosti A4 je pro X = 0-400 a pro hodnoty Y = (0-790)";
            // New tooltips are created on every SetupForm call, including after each certificate
            // change.
            ToolTip CustomPositionTooltip = new ToolTip();
            CustomPositionTooltip.SetToolTip(this.rbCustomPosition, CustomPositionExplain);
            ToolTip CustomPositionTooltipX = new ToolTip();
            CustomPositionTooltipX.SetToolTip(this.tbPosX, CustomPositionExplain);
            ToolTip CustomPositionTooltipY = new ToolTip();
            CustomPositionTooltipY.SetToolTip(this.tbPosY, CustomPositionExplain);
            ToolTip tooltipLicence = new ToolTip();
            tooltipLicence.SetToolTip(this.tbStatus, "Aktuální zakoupená licence produktu. Pro změnu použijte tlačítko vložit licenci."); 
            ToolTip tooltipcertificate = new ToolTip();
            tooltipcertificate.SetToolTip(this.listCertificates, "Vyberte certikát, který má být použit pro elektronické podepisování dokumentů."); 
            ToolTip tooltipCertValidity = new ToolTip();
            tooltipCertValidity.SetToolTip(this.lblPlatnost, "Datum vypršení certifikátu. Před vypršením certifikátu je třeba zažádat o jeho obnovení.");
            ToolTip tooltipCertType = new ToolTip();
            tooltipCertType.SetToolTip(this.lblDruh, "Druh vybraného certifikátu.");
            ToolTip tooltipPageFirst = new ToolTip();
            tooltipPageFirst.SetToolTip(this.rbPageFirst, "Zobrazit elektronický podpis na první straně dokumentu.");
            ToolTip tooltipPageLast = new ToolTip();
            tooltipPageLast.SetToolTip(this.rbPageLast, "Zobrazit elektronický podpis na poslední straně dokumentu.");
            ToolTip tooltipBackup = new ToolTip();
            tooltipBackup.SetToolTip(this.chkBackup, "Vytvoří zálohu s originálním nepodepsaným dokumentem.");
            ToolTip tooltipVisible = new ToolTip();
            tooltipVisible.SetToolTip(this.chkVisibleSign, "Bude elektronický podpis viditelný nebo neviditelný.");
            ToolTip tooltipBackground = new ToolTip();
            tooltipBackground.SetToolTip(this.chkSignBackground, "Zobrazit u elektronického podpisu obrázek. Obrázek vložíte tlačítkem 'Vložit obrázek'.");                
            ToolTip tooltipKeyInsert = new ToolTip();
            tooltipKeyInsert.SetToolTip(this.btnKeyUpdate, "Vložit aktivační licenční klíč software, který jste zakoupili u dodavatele."); 
            ToolTip tooltipImageInsert = new ToolTip();
            tooltipImageInsert.SetToolTip(this.btnImage, "Vložit obrázek, který se zobrazí u elektronického podpisu.");
            ToolTip tooltipSaveAndClose = new ToolTip();
            tooltipSaveAndClose.SetToolTip(this.btnSaveAndClose, "Uloží nastavení a ukončí program.");
            ToolTip tooltipReason = new ToolTip();
            tooltipReason.SetToolTip(this.tbReason, "Důvod elektronického podpisu. Lze vložit libovolný text.");
            ToolTip tooltipLocation = new ToolTip();
            tooltipLocation.SetToolTip(this.tbLocation, "Místo provedení elektronického podpisu. Lze vložit libovolný text.");
            ToolTip tooltipPades =new ToolTip();
            tooltipPades.SetToolTip(this.chkPades, "Použít pro elektronický podpis algoritmus PAdES (PDF Advanced Electronic Signatures) podle normy EU 1999/93/EC.");          
            ToolTip tooltipTSA = new ToolTip();
            tooltipTSA.SetToolTip(this.chkTSA, "Připojí k elektronickému podpisu časové razítko. Je nutné korektně vyplnit všechny parametry a mít předplacenou službu časové autority.");
            ToolTip tooltipTSAurl = new ToolTip();
            tooltipTSAurl.SetToolTip(this.tbTSAURL, "URL časové autority používané pro vložení časového razítka.");
            ToolTip tooltipTSAusername = new ToolTip();
            tooltipTSAusername.SetToolTip(this.tbTSAusername, "Uživatelské jméno pro přihlášení k časové autoritě.");
            ToolTip tooltipTSApassword = new ToolTip();
            tooltipTSApassword.SetToolTip(this.tbTSApassword, "Heslo pro přihlášení k časové autoritě.");
            ToolTip tooltipTSAtest = new ToolTip();
            tooltipTSAtest.SetToolTip(this.rbTimestampTest, "Testovací časové razítko pro vyzkoušení funkcionality.");
            ToolTip tooltipTSAcom = new ToolTip();
            tooltipTSAcom.SetToolTip(this.rbTimestampCom, "Komerční časové razítko.");
            ToolTip tooltipTSAbal = new ToolTip();
            tooltipTSAbal.SetToolTip(this.rbTimestampBal, "Balíček časových razítek.");
            ToolTip tooltipEncrypt = new ToolTip();
            tooltipEncrypt.SetToolTip(this.chkEncrypt, "Zašifruje PDF dokument - jeho otevření bude třeba znát zadané heslo. Pozor: nelze šifrovat už dříve podepsaný dokument, ani podepsat dříve zašifrovaný dokument.");
            ToolTip tooltipUserPass = new ToolTip();
            tooltipUserPass.SetToolTip(this.tbEncryptUserPass, "Heslo, které bude muset zadat ten, kdo bude chtít otevřít a číst zašifrovaný dokument.");
            ToolTip progressBarTooltip = new ToolTip();
            progressBarTooltip.SetToolTip(this.progressBarMain, "Zobrazuje průběh časově náročných operací, například podepisování.");

            string helpTextPictureHelp = "Klikněte pro nápovědu na webu.";
            ToolTip tooltipPictureHelp = new ToolTip();
            tooltipPictureHelp.SetToolTip(this.pictureHelp, helpTextPictureHelp);                

        }

        /// <summary>
        /// Method for configuring the application
        /// </summary>
        #region Config
        private void Configurator()
        {
            //check if there is a valid key
            if (!validLicence)
            {
                MessageBox.Show("Neplatná licence.", "PDF Signer Icon", MessageBoxButtons.OK);
                Errorlog.Log("Neplatná licence.");
                return;
            }
            
            //setup reasons
            tbReason.Enabled = true;
            tbContact.Enabled = true;
            tbLocation.Enabled = true;

            listCertificates.Enabled = true;

            // load certificate info
            // enumerate your certificates
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            // get certificate already in the store -your personal one which will be use to sign mail.
            // only if you already installed it, of cose.
            X509Certificate2Collection collection = store.Certificates;            

            foreach (X509Certificate2 x509 in collection) {
                // its enumerator works better
                string s = ProcessSubjectName(x509.SubjectName.Name) + ProcessIssuerName(x509.IssuerName.Name);                                                
                listCertificates.Items.Add(s);
            }
            // The list is filled in store enumeration order, so the selected index is the same
            // certID that LoadCertificate and PDFSigner use. Changing the index from -1 fires
            // listCertificates_SelectedIndexChanged, which reloads the certificate and calls
            // SetupForm again.
            listCertificates.SelectedIndex = conf.certID;

            conf.configured = true;
            conf.addRightClickMenu();
        }
        #endregion

        /// <summary>
        /// Process the file for signing
        /// </summary>
        /// <param name="args">paths to the files that will be signed</param>
        private void ProcessFile(string[] args)
        {
            //check if key is valid
            if (!validLicence)
            {
                MessageBox.Show("Neplatná licence.", "PDF Signer Icon", MessageBoxButtons.OK);
                Errorlog.Log("Neplatná licence.");
                return;
            }
            
            // A missing image turns off the background for this run only. The change is not saved
            // in signing mode.
            if (conf.signBackground && !System.IO.File.Exists(conf.signImgPath))
            {
                MessageBox.Show("V konfiguraci je nastaveno podepisování s obrázkem, ale žádný obrázek nebyl vybrán."
                    + "Obrázek můžete vybrat v konfiguraci. Podpis bude proveden bez obrázku.", "PDF Signer Icon", MessageBoxButtons.OK);
                conf.signBackground = false;
            }

            //at first, bring the program to forground
            Activate();

            lblStatus.Text = "Status:";
            progressBarMain.Value = 5;
            listCertificates.Text = XCertificate.SubjectName.Name;
            tbStatus.Text = "Nahrávám certifikát.";
            // Signing runs on the UI thread, so the form is repainted explicitly; otherwise the
            // status would appear only after the work is done.
            this.Update();

            //setup the positions of the signature
            string path = args[0]; //path to file

            int posX, posY;
            // Preset corners use an origin at the bottom left, so "Up" is y = 900 and "Down" is y
            // = 50. Custom and Coord both take the saved coordinates. Unknown values fall back to
            // 50,920, which differs from UpLeft.
            switch (conf.signposition)
            {
                case (int)SignPosition.UpLeft: posX = 70; posY = 900; break;
                case (int)SignPosition.UpRight: posX = 700; posY = 900; break;
                case (int)SignPosition.DownLeft: posX = 70; posY = 50; break;
                case (int)SignPosition.DownRight: posX = 700; posY = 50; break;
                case (int)SignPosition.Custom: posX = conf.signposX; posY = conf.signposY; break;
                case (int)SignPosition.Coord: posX = conf.signposX; posY = conf.signposY; break;
                default: posX = 50; posY = 920; break;
            }
                      
            // define optional ownerpass for encrypted PDF; without a configured one it is random
            string strEncryptOwnerPass = string.IsNullOrEmpty(conf.EncryptOwnerPass) ? RandomString(10) : conf.EncryptOwnerPass;

            // define optional password for encrypted PDF
            bool boolEncrypt; string strEncryptUserPass;
            // if run from the command line (with command line password), use here the preset value
            if (booCommandLinePassword == true)
            {
                boolEncrypt = true;
                strEncryptUserPass = strCommandLinePassword;
            }
            else // get data from the GUI settings
            {
                boolEncrypt = conf.Encrypt;
                strEncryptUserPass = conf.EncryptUserPass;
            }
            
            //prepare the signer object
            PDFSigner pdfSigner = new PDFSigner(conf.certID,
                conf.reason, conf.location + " (Licence: " + conf.authorisation + ")", conf.contact, conf.visiblesign, conf.signfirstpage,
                posX, posY, conf.signBackground, conf.signImgPath, conf.signImgHeight, conf.signImgWidth,
                chkBackup.Checked, conf.TSA, conf.TSAurl, conf.TSAusername, conf.TSApassword,
                conf.signtype, boolEncrypt, strEncryptOwnerPass, strEncryptUserPass
                );            

            progressBarMain.Value = 10;          
            this.Update();                        

            // recognize if the file or a directory was the dropped object
            FileInfo fileInfo = new FileInfo(path);
            // An existing file takes precedence; the directory check runs only when no such file
            // exists.
            if (fileInfo.Exists)
            {
                // if it is a PDF file, than sign it
                string ext = path.Substring(path.Length - 4, 4);                
                if (ext.ToLower() == ".pdf")
                {
                    tbStatus.Text = "Podepisuji: " + path;
                    this.Update();
                    Errorlog.Log("Podepisuji: " + path + " ;certifikátem: " + XCertificate.SubjectName + " ;Issuer: " + XCertificate.IssuerName);

                    if (!pdfSigner.SignPDF(path)) MessageBox.Show(pdfSigner.ErrMessage, "Error");
                }
                else
                {
                    // simply give an errormessage that the dropped file is not a PDF file
                    MessageBox.Show("Chybný vstup: " + path + ". Soubory jiné než PDF je třeba před podepsáním zkonvertovat do tohoto formátu.");
                }

                // The form closes after a single file whether signing succeeded or not.
                progressBarMain.Value = 100;
                tbStatus.Text = "Hotovo.";
                this.Update();
                Close();
                return;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(path);

            if (dirInfo.Exists)
            {
                if (!PDFDirectorySigner.SignDirectory(dirInfo, progressBarMain, tbStatus, chkBackup.Checked, conf, posX, posY, boolEncrypt, strEncryptOwnerPass, strEncryptUserPass))
                {
                    MessageBox.Show("Chyba při podepisování adresáře. Error A: " + pdfSigner.ErrMessage);
                    Errorlog.Log("Chyba při podepisování adresáře. Error A: " + pdfSigner.ErrMessage);                                                      
                }
            }
            else
            {
                // For a path that is neither a file nor a directory, the error is only logged and
                // the form is left open.
                Errorlog.Log("Chybný vstup: " + path);
                progressBarMain.Value = 100;
                tbStatus.Text = "Hotovo.";                
                return;
            }
            progressBarMain.Value = 100;
            tbStatus.Text = "Hotovo.";
            this.Update();
            Close();
        }
        
        /// <summary>
        /// Event handling
        /// </summary>        

        private void listCertificates_SelectedIndexChanged(object sender, EventArgs e)
        {
            conf.certID = listCertificates.SelectedIndex;
            LoadCertificate();
            SetupForm();
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // do not save when processing the file
            if (processingFile) return;

            //setup the config
            conf.reason = tbReason.Text;
            conf.contact = tbContact.Text;
            conf.location = tbLocation.Text;
            conf.createbackup = chkBackup.Checked;
            conf.visiblesign = chkVisibleSign.Checked;
            conf.signtype = chkPades.Checked == true ? 1 : 0;
            if (rbPageFirst.Checked) conf.signfirstpage = true;
            else conf.signfirstpage = false;
            // The position group's radio buttons are exclusive, so at most one of these
            // assignments applies.
            if (rbUpLeft.Checked) conf.signposition = (int)SignPosition.UpLeft;
            if (rbUpRight.Checked) conf.signposition = (int)SignPosition.UpRight;
            if (rbDownLeft.Checked) conf.signposition = (int)SignPosition.DownLeft;
            if (rbDownRight.Checked) conf.signposition = (int)SignPosition.DownRight;
            if (rbCustomPosition.Checked) conf.signposition = (int)SignPosition.Custom;
            if (rbCoord.Checked) conf.signposition = (int)SignPosition.Coord;

            // Coordinates are read from the text boxes only in Coord mode; text that is not an
            // integer keeps the saved coordinate.
            if (rbCoord.Checked)
            {
                int posX, posY;
                if (int.TryParse(tbPosX.Text, out posX)) conf.signposX = posX;
                if (int.TryParse(tbPosY.Text, out posY)) conf.signposY = posY;
            }

            conf.signBackground = chkSignBackground.Checked;
            conf.TSA = chkTSA.Checked;
            if (rbTimestampTest.Checked) conf.TSAtype = 0;
            if (rbTimestampCom.Checked) conf.TSAtype = 1;
            if (rbTimestampBal.Checked) conf.TSAtype = 2;
            conf.TSAurl = tbTSAURL.Text;
            conf.TSAusername = tbTSAusername.Text;
            conf.TSApassword = tbTSApassword.Text;
            conf.Encrypt = chkEncrypt.Checked;
            conf.EncryptOwnerPass = tbEncryptOwnerPass.Text;
            conf.EncryptUserPass = tbEncryptUserPass.Text;
            conf.configured = true;
            conf.SaveConfig();
        }

        private void btnKeyUpdate_Click(object sender, EventArgs e)
        {
            KeyInsert keyInsert = new KeyInsert(conf);
            keyInsert.ShowDialog();
            // The dialog is modal, so the key it enters is in conf before saving and revalidation.
            conf.SaveConfig();
            validLicence = KeyValidator.ValidateKey(tbStatus, conf);
        }

        /// <summary>
        /// Process the SubjectName
        /// </summary>
        /// <param name="SubjectName"></param>
        /// <returns></returns>
        private string ProcessSubjectName(string SubjectName)
        {
            string commonName, organization;
            commonName = organization = "";

            // Splits the distinguished name on commas and keeps the last CN and O values. For
            // example, "CN=Example User, O=Example Org, C=CZ" gives "Example User (Example Org) -
            // ". A quoted value that contains commas is split into several pieces.
            foreach (string s in SubjectName.Split(',').ToList())
            {
                string c = s.Trim(' ');
                if (c.Substring(0, 3) == "SER") c.Substring(13);
                if (c.Substring(0, 3) == "CN=") commonName = c.Substring(3);
                if (c.Substring(0, 3) == "OU=") c.Substring(3);
                if (c.Substring(0, 2) == "O=") organization = c.Substring(2);
                if (c.Substring(0, 2) == "C=") c.Substring(2);
            }

            string wholeRecord = commonName + " (" + organization + ") - ";
            return wholeRecord;
        }
        private string ProcessIssuerName(string IssuerName)
        {
            string commonName = "";

            // Returns the last CN found in the issuer name, or "" if there is none.
            foreach (string s in IssuerName.Split(',').ToList())
            {
                string c = s.Trim(' ');
                if (c.Substring(0, 3) == "SER") c.Substring(13);
                if (c.Substring(0, 3) == "CN=") commonName = c.Substring(3);
                if (c.Substring(0, 3) == "OU=") c.Substring(3);
                if (c.Substring(0, 2) == "O=") c.Substring(2);
                if (c.Substring(0, 2) == "C=") c.Substring(2);
            }            
            return commonName;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The ClickOnce update check is only possible when the application was started as a
            // network deployment.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                
                conf.InstallUpdateSyncWithInfo();
            }
            else
            {
                MessageBox.Show("Pro aktualizaci aplikace ji spusťte ze START menu Windows a stisněte znovu tlačítko 'Kontrola nové verze'.");
            }
        }


        /// <summary>
        /// Start the application from start menu
        /// </summary>
        private void RestartApplicationFromStartMenu()
        {
            try
            {
                string startmenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                DirectoryInfo dirInfo = new DirectoryInfo(startmenu);
                // The .appref-ms shortcut is searched in all Start menu subfolders; the first
                // match is the one launched.
                FileInfo[] fileInfo = dirInfo.GetFiles("PDF Signer.appref-ms", SearchOption.AllDirectories);

                if (fileInfo.Count() > 1)
                {
                    Errorlog.Log("Ve startmenu je více linků na PDF Signer než 1 - to může způsobovat chyby. ");
                }

                if (fileInfo.Count() == 0)
                {
                    MessageBox.Show("Ve startmenu není ikona PDF Signeru. Ta je nezbytná pro správnou funkci programu. Prosím přeinstalujte program.");
                    return;
                }

                var fullname = fileInfo[0].FullName;

                MessageBox.Show(fullname);

                // The shortcut is started through the shell rather than run directly, since
                // .appref-ms is not an executable.
                Process myProcess = new Process();
                myProcess.EnableRaisingEvents = false;
                myProcess.StartInfo.FileName = fullname;
                myProcess.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show("Nepodařilo se spustit aplikaci v konfiguračním režimu. \n\nPro konfiguraci aplikace ji spusťte ze START menu Windows. Error: " + e.Message);
            }
        }

        /// <summary>
        /// popup window with information about custom position
        /// </summary>
        private void lblCustomPosition_Click(object sender, EventArgs e)
        {
            MessageBox.Show("První hodnota určuje pozici na horizontální ose, druhá na vertikální ose. Použitelný rozsah je v obou "
                + "osách 0-1000. Počátek (bod 0,0) je v levém dolním rohu. Pokud nastavíte hodnotu klikacím rozhraním, koordináty se na základě toho aktuazují.");
        }

        private void pictureHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.mivavo.example/pdf-signer");
        }
          
        private void btnImage_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Zadejte obrázek podpisu ve formátu JPG. Pokud obrázek není čtvercového formátu bude přeformátován, což může vést ke zkreslení.");

            if (openFileDialogImg.ShowDialog() == DialogResult.OK)
            {   
                string img = openFileDialogImg.FileName;

                // check if file is JPG
                if (!img.ToLower().EndsWith(".jpg"))
                {
                    MessageBox.Show("Soubor obrázku nekončí na .jpg");
                    return;
                }

                // get dimensions
                Image image = Image.FromFile(img);
                conf.signImgHeight = image.Height;
                conf.signImgWidth = image.Width;

                // get pathes
                string bmpPath = Path.Combine(Application.UserAppDataPath, "PDFsignerBackground.bmp");
                string jp2Path = Path.Combine(Application.UserAppDataPath, "PDFsignerBackground.JP2");

                // save image in BMP format
                image.Save(bmpPath, ImageFormat.Bmp);
                image.Dispose();

                // Convert image to j2000 format
                // http://cognitics.net/blog/image-to-j2000-conversion/
                ProcessStartInfo ProcessInfo = new ProcessStartInfo(Application.StartupPath + "\\image_to_j2k.exe");
                ProcessInfo.WorkingDirectory = Application.UserAppDataPath;
                ProcessInfo.Arguments = "-i \"" + bmpPath + "\" -o \"" + jp2Path + "\" -cinema2K 24";
                ProcessInfo.UseShellExecute = false;
                ProcessInfo.CreateNoWindow = true;
                ProcessInfo.RedirectStandardOutput = true;
                ProcessInfo.RedirectStandardError = true;
                ProcessInfo.RedirectStandardInput = true;
                Process processTemp = new Process();
                processTemp.StartInfo = ProcessInfo;
                // The converter is waited for, so the JP2 file is complete when its path is stored.
                processTemp.Start();
                processTemp.WaitForExit();

                conf.signImgPath = jp2Path;
                conf.SaveConfig();
            }
        }

        private void rbTimestampTest_CheckedChanged(object sender, EventArgs e)
        {
            TimestampTypeChanged();
        }

        private void rbTimestampCom_CheckedChanged(object sender, EventArgs e)
        {
            TimestampTypeChanged();
        }

        private void rbTimestampBal_CheckedChanged(object sender, EventArgs e)
        {
            TimestampTypeChanged();
        }

        /// <summary>
        /// Runs for both the radio button being unchecked and the one being checked, and stores the
        /// type in conf at once. Only the test preset fills in credentials; the other two keep
        /// whatever is in the boxes.
        /// </summary>
        private void TimestampTypeChanged()
        {            
            if (rbTimestampTest.Checked)
            {
                tbTSAURL.Text = conf.TSAurlTestovaci;
                tbTSAusername.Text = conf.TSAuserTestovaci;
                tbTSApassword.Text = conf.TSApasswordTestovaci;
                conf.TSAtype = 0;
            }

            if (rbTimestampCom.Checked)
            {
                tbTSAURL.Text = conf.TSAurlKomercni;
                conf.TSAtype = 1;
            }

            if (rbTimestampBal.Checked)
           {
                tbTSAURL.Text = conf.TSAurlBalicek;
                conf.TSAtype = 2;
            }         
        }

        private void btnSaveAndClose_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Podpis PDF dokumentu provedete přetažením dokumentu na ikonu programu na ploše.");
            // Closing triggers Main_FormClosing, which saves the settings.
            Close();
        }

        /// <summary>
        /// generate random string
        /// http://stackoverflow.com/questions/1344221/how-can-i-generate-random-alphanumeric-strings
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private string RandomString(int size)
        {
            // Builds an uppercase string of A–Z only. Bytes of 234 and above are drawn again
            // because 234 = 9 × 26, so the kept range 0–233 maps evenly onto the 26 letters. For
            // example, byte 100 gives 100 % 26 = 22, and 22 + 65 = 87, which is 'W'.
            StringBuilder builder = new StringBuilder();
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[1];
                for (int i = 0; i < size; i++)
                {
                    char ch;
                    do
                    {
                        random.GetBytes(buffer);
                    } while (buffer[0] >= 234);
                    ch = Convert.ToChar(buffer[0] % 26 + 65);
                    builder.Append(ch);
                }
            }

            return builder.ToString();
        }

        private void btnLokator_Click(object sender, EventArgs e)
        {
            Lokator lokator = new Lokator(conf);
            // Opened without blocking; the window shares the same conf instance.
            lokator.Show();
        }
    }
}
