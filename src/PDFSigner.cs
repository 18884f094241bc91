/*
 * Signs PDF files on disk with a certificate from the Windows "MY" system store, adding a visible
 * or invisible stamp and, if configured, a timestamp and password encryption. The constructor
 * stores every setting and builds one set of library objects that each signing call reuses, so
 * calls on one instance must run one after another. SignPDF(string) and SignPDF(FileInfo) take
 * either the backup route, which renames the input to a free .bak name, or the temp route, which
 * renames it to a temporary name. Both routes then call SignPDF(input, output), which works on a
 * copy in the system temp folder and writes the signed result back under the original path.
 * AddTrueTypeFont embeds the stamp font from files beside the program. Failures are stored in
 * ErrMessage and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SBPDF;
using SBPDFSecurity;
using SBPAdES;
using SBCustomCertStorage;
using SBWinCertStorage;
using SBHTTPSClient;
using SBHTTPTSPClient;
using SBUtils;
using SBX509;
using SBSSLCommon;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PDF_Signer_Icon
{
    /// <summary>
    /// Holds the signing settings for the whole batch and the library objects shared by every call.
    /// Dispose releases those objects.
    /// </summary>
    public class PDFSigner: IDisposable
    {

        /// <summary>
        /// Position in SystemStore's certificate list, read again on each signing call. An index
        /// outside the list makes that call fail through its catch.
        /// </summary>
        private int CertIndex;
        private string Reason;
        private string Location;
        private string Contact;
        private bool Visible;
        private bool SignFirstPage;
        /// <summary>
        /// The value 1 selects PAdES signing with the advanced handler. Any other value uses the
        /// plain public-key handler.
        /// </summary>
        private int SignType;
        /// <summary>
        /// Stamp position in thousandths of the page width and height; SignPDF converts it to page
        /// units for each file.
        /// </summary>
        private int signposX;
        /// <summary>
        /// Vertical stamp position, in the same thousandths as signposX. SignPDF may move it to
        /// avoid stamps already in the file.
        /// </summary>
        private int signposY;
        private bool signBackground;
        private string signImgPath;
        /// <summary>
        /// Set as the background's size, and together with signImgWidth used only as a ratio to
        /// scale the background to 60 units on its longer side.
        /// </summary>
        private int signImgHeight;
        private int signImgWidth;
        /// <summary>
        /// True sends public calls to the route that keeps a .bak copy. False sends them to the
        /// route that deletes the original after a successful save.
        /// </summary>
        private bool backupFiles;
        /// <summary>
        /// Turns on the request to the timestamp server at TSAurl and the timestamp line in the
        /// stamp.
        /// </summary>
        private bool TSA;
        private string TSAurl;
        private string TSAusername;
        private string TSApassword;
        /// <summary>
        /// When set, the signed document is also password-encrypted with EncryptOwnerPass and
        /// EncryptUserPass.
        /// </summary>
        private bool Encrypt;
        private string EncryptOwnerPass;
        private string EncryptUserPass;

        /// <summary>
        /// Set to empty only by the constructor. Each failure overwrites it, and a successful call
        /// leaves the previous text in place.
        /// </summary>
        public string ErrMessage;

        /// <summary>
        /// One document object is reused for every file. Each SignPDF call opens it on a new stream
        /// and closes it before returning.
        /// </summary>
        private TElPDFDocument Document;
        private TElPDFPublicKeySecurityHandler PublicKeyHandler;
        
        /// <summary>
        /// Cleared and refilled with the single chosen certificate on every call, then handed to
        /// whichever signature handler is in use.
        /// </summary>
        private TElMemoryCertStorage CertStorage;
        /// <summary>
        /// Restricted by the constructor to the "MY" store, so CertIndex counts certificates in
        /// that store only.
        /// </summary>
        private TElWinCertStorage SystemStore;
        private TElPDFPublicKeyRevocationInfo m_LocalRevInfo = new TElPDFPublicKeyRevocationInfo();
        private TElX509Certificate Cert;
        /// <summary>
        /// Carries the TSA credentials and the server certificate check; TSPClient is pointed at it
        /// when timestamps are on.
        /// </summary>
        private TElHTTPSClient HTTPClient;
        private TElHTTPTSPClient TSPClient;
        private TElPDFPasswordSecurityHandler PasswordHandler;
        private TElPDFAdvancedPublicKeySecurityHandler AdvPublicKeyHandler;
        
        /// <summary>
        /// Copies every argument into fields and then creates the library objects. Nothing is
        /// signed here, and all work happens in the SignPDF methods.
        /// </summary>
        public PDFSigner(int inCertIndex, string inReason, string inLocation, string inContact, bool inVisible, bool inSignFirstPage , int sigpX, int sigpY, bool signbackgr, string signimagepath, int inSignImageHeight, int inSignImageWidth, bool backupfil, bool inTSA, string inTSAurl, string inTSAusername, string inTSApassword, int inSignType, bool inEncrypt, string inEncryptOwnerPass, string inEncryptUserPass)
        {
            CertIndex = inCertIndex;
            
            Reason = inReason;
            Location = inLocation;
            Contact = inContact;
            Visible = inVisible;
            SignFirstPage = inSignFirstPage;

            SignType = inSignType;
            
            signposX = sigpX;
            signposY = sigpY;
            signBackground = signbackgr;
            signImgPath = signimagepath;
            signImgHeight = inSignImageHeight;
            signImgWidth = inSignImageWidth;

            backupFiles = backupfil;

            TSA = inTSA;
            TSAurl = inTSAurl;
            TSAusername = inTSAusername;
            TSApassword = inTSApassword;

            Encrypt = inEncrypt;
            EncryptOwnerPass = inEncryptOwnerPass;
            EncryptUserPass = inEncryptUserPass;

            ErrMessage = "";
                          

            // A failure in this block leaves later objects null. The instance is still returned,
            // and ErrMessage holds the reason.
            try
            {
                SBUtils.__Global.SetLicenseKey("YOUR-SECUREBLACKBOX-LICENSE-KEY");

                SBPDF.__Global.Initialize();
                SBPDFSecurity.__Global.Initialize();
                SBPAdES.__Global.Initialize();

                Document = new TElPDFDocument();
                PublicKeyHandler = new TElPDFPublicKeySecurityHandler();
             
                CertStorage = new TElMemoryCertStorage();
                Cert = new TElX509Certificate();
                HTTPClient = new TElHTTPSClient();
                TSPClient = new TElHTTPTSPClient();

                SystemStore = new TElWinCertStorage();

                // Every TLS server certificate the HTTP client meets, such as the TSA's, is judged
                // by HTTPClient_OnCertificateValidate.
                HTTPClient.OnCertificateValidate += new TSBCertificateValidateEvent(HTTPClient_OnCertificateValidate);

                // The credentials are set once here, so later changes to the TSA fields would not
                // reach the HTTP client.
                HTTPClient.RequestParameters.Username = TSAusername;
                HTTPClient.RequestParameters.Password = TSApassword;

                // BeginUpdate and EndUpdate wrap the change so the store reloads once, with only
                // the "MY" store in the list.
                SystemStore.SystemStores.BeginUpdate();
                SystemStore.SystemStores.Clear();
                SystemStore.SystemStores.Add("MY");
                SystemStore.SystemStores.EndUpdate();

            }
            catch(Exception ex)
            {
                // The error is recorded and also shown at once, because the caller gets an object
                // back either way.
                ErrMessage = ex.Message;
                System.Windows.Forms.MessageBox.Show("Error Init A: " + ex.Message);
            }


            

        }

        /// <summary>
        /// Wraps the path in a FileInfo and picks the route from backupFiles. It returns the
        /// route's result.
        /// </summary>
        public bool SignPDF(string input)
        {

            FileInfo inputFile;

            inputFile = new FileInfo(input);

            if (backupFiles)
            {
                return SignPDF(inputFile);
            }
            else
            {
                return SignPDFnobak(inputFile);
            }


        }

        /// <summary>
        /// Moves the input aside to a backup name and signs from the backup back to the original
        /// path. It re-checks backupFiles so a direct call still honours the setting.
        /// </summary>
        public bool SignPDF(FileInfo PDFfile)
        {

            try
            {

                // Without backups, the temp route is used instead.
                if (!backupFiles)
                {
                    return SignPDFnobak(PDFfile);
                }

                string InputFilename;
                string BackupFilename;
                FileInfo backupFile;


                InputFilename = PDFfile.FullName;


                // The first choice is the full name plus ".bak". For a.pdf that gives a.pdf.bak,
                // then a.pdf.bak1, a.pdf.bak2 and so on while each exists.
                BackupFilename = PDFfile.FullName + ".bak";
                backupFile = new FileInfo(BackupFilename);

                int bkpFileNum = 0;

                // Numbers keep rising until an unused name is found, so older backups are never
                // overwritten.
                while (backupFile.Exists)
                {
                    bkpFileNum++;
                    BackupFilename = PDFfile.FullName + ".bak" + bkpFileNum.ToString();
                    backupFile = new FileInfo(BackupFilename);
                }

                // After the move the original path is empty, and the signed output is written
                // there.
                PDFfile.MoveTo(BackupFilename);

                // The backup is the input and the original path is the output, so the .bak keeps
                // the unsigned file.
                return SignPDF(BackupFilename, InputFilename);
            }

            catch (Exception ex)
            {
                // An exception from the move or from name building lands here. Errors inside the
                // core signing are caught there and returned as false.
                ErrMessage = ex.Message;
                System.Windows.Forms.MessageBox.Show("Při pokusu o podepsání došlo k chybě SPDF-1: " + ex.Message);

                return false;
            }
        }

        /// <summary>
        /// Path-based entry to the temp route, without checking backupFiles.
        /// </summary>
        public bool SignPDFnobak(string input)
        {
            FileInfo inputFile;

            inputFile = new FileInfo(input);

            return SignPDFnobak(inputFile);

        }

        /// <summary>
        /// Renames the input to a temporary sibling and signs it back to the original path. The
        /// sibling is deleted only when the signed file then exists.
        /// </summary>
        public bool SignPDFnobak(FileInfo PDFfile)
        {
            string InputFilename;
            string tempFilename;
            FileInfo tempFile;
            FileInfo origFile;
                
            try
            {

                InputFilename = PDFfile.FullName;
                // The suffix is the current millisecond, 0 to 999. For example, a.pdf at
                // millisecond 42 becomes a.pdf.temp_42.pdf.
                tempFilename = PDFfile.FullName + ".temp_" + DateTime.Now.Millisecond.ToString() + ".pdf";
                tempFile = new FileInfo(tempFilename);
                // MoveTo throws if the temp name is already taken, and that is reported by the
                // catch below.
                PDFfile.MoveTo(tempFilename);

                // A fresh FileInfo for the original path is taken after the move, so its Exists
                // reflects the state after signing.
                origFile = new FileInfo(InputFilename);

                // Signs from the temp file into the now empty original path.
                if (SignPDF(tempFilename, InputFilename))
                {
                    // The temp copy is deleted only if the output really exists.
                    if (origFile.Exists)
                    {
                        tempFile.Delete();
                        return true;
                    }
                    else
                    {
                        // The unsigned file stays under its temp name, as the message tells the
                        // user.
                        ErrMessage = "Není možné vytvořit nový soubor PDF. Původní soubor uložen do *.temp_xxxxx.pdf";
                        return false;
                    }
                }
                else
                {
                    // When signing fails, the input stays under the temp name and nothing is
                    // written to the original path.
                    return false;
                }
            
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                System.Windows.Forms.MessageBox.Show("Při pokusu o podepsání došlo k chybě SPDF-2: " + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Core signing step: reads input, adds one new signature with the configured stamp,
        /// handler, timestamp and encryption, and writes output. It returns false after showing any
        /// error.
        /// </summary>
        public bool SignPDF(string input, string output)
        {
            string tempFile = null;
            System.IO.FileStream DocStream = null;
            try
            {
                // The library reads and writes this temp copy, so input is never changed and
                // output is written only after a successful save.
                tempFile = System.IO.Path.GetTempFileName();

                //Kontrola jestli se nema delat PAdES

                bool SignPades;

                SignPades = false;

                // Only the value 1 turns on PAdES.
                if (SignType == 1)
                {
                    SignPades = true;
                }

                // The copy overwrites the empty temp file that GetTempFileName has just created.
                System.IO.File.Copy(input, tempFile, true);

                // ReadWrite access lets the library save into the same stream when the document is
                // closed.
                DocStream = new System.IO.FileStream(tempFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);

                Document.Open(DocStream);

                //Check if document is encrypted
                if(Document.Encrypted)
                {
                    // An already encrypted document is refused. The finally block still closes it
                    // and removes the temp copy.
                    MessageBox.Show("Dokument je zašifrován a nemůže být podepsán.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                int signIndex;
                // Adds a new signature to the open document. Its index is used to fetch the object
                // that all following settings apply to.
                signIndex = Document.AddSignature();

                TElPDFSignature currSig = Document.get_Signatures(signIndex);

                // The plain handler is shared across calls, while a new advanced handler is
                // created for each PAdES signature.
                if (!SignPades)
                {
                    currSig.Handler = PublicKeyHandler;
                }

                if (SignPades)
                {
                    AdvPublicKeyHandler = new TElPDFAdvancedPublicKeySecurityHandler();
                    currSig.Handler = AdvPublicKeyHandler;
                }

                currSig.AuthorName = Contact;
                // Stored in UTC, while the date in the stamp text below uses local time.
                currSig.SigningTime = DateTime.Now.ToUniversalTime();
                currSig.Reason = Reason;
                currSig.Location = Location;
                // Invisible is the inverse of Visible. Later steps check currSig.Invisible or
                // Visible to decide on the version bump and the font.
                currSig.Invisible = !Visible;


                // Velikost podpisu 170 x 60
                
                if (SignFirstPage | Document.PageInfoCount == 1)
                {
                    // The stamp goes on the first page when SignFirstPage is set or the document
                    // has one page. Otherwise it goes on the last page, whose index is
                    // PageInfoCount - 1.
                    currSig.Page = 0;
                }
                else
                {
                    currSig.Page = Document.PageInfoCount - 1;
                }

                // The chosen page's size is the base for converting the thousandths positions.
                TElPDFPageInfo pinfo = Document.get_PageInfos(currSig.Page);

                float pInfoHeight = pinfo.Height;
                float pInfoWidth = pinfo.Width;

                // Positions arrive in thousandths of the page size and are turned into page units
                // here. Example: on a 595 x 842 page, X 500 gives 297.5, which Convert rounds to
                // 298, and Y 100 gives 84.2, which becomes 84. The fields keep the thousandths for
                // the next file.
                int stampX = Convert.ToInt32(pInfoWidth / 1000f * signposX);
                int stampY = Convert.ToInt32(pInfoHeight / 1000f * signposY);

                // Shifts the new stamp vertically away from each visible signature whose Y range
                // it overlaps. Only Y values are compared, and each comparison uses the stampY
                // left by the previous one.
                for (int i = 0; i < Document.SignatureCount; i++)
                {
                    TElPDFSignature Sig = Document.get_Signatures(i);

                    if (!Sig.Invisible)
                    {
                        int offsetX = Sig.WidgetProps.OffsetX;
                        int offsetY = Sig.WidgetProps.OffsetY;
                        int width = Sig.WidgetProps.Width;
                        int height = Sig.WidgetProps.Height;

                        // Overlap means stampY lies between offsetY - 60 (60 is the stamp height)
                        // and the top of the other stamp. Below 400 the stamp moves above it: with
                        // offsetY 100, height 60 and stampY 120, the stamp goes to 165.
                        if (stampY > offsetY - 60 & stampY < offsetY + height & stampY < 400)
                        {
                            stampY = offsetY + height + 5;
                        }

                        // Above 400 the stamp moves below the other one instead: with offsetY 500,
                        // height 60 and stampY 480, it goes to 435. A stampY of exactly 400 is
                        // left where it is.
                        if (stampY > offsetY - 60 & stampY < offsetY + height & stampY > 400)
                        {
                            stampY = offsetY - 60 - 5;
                        }

                    }

                }
                
                // The certificate is fetched fresh on each call, so changes to the store between
                // files are picked up.
                Cert = SystemStore.get_Certificates(CertIndex);

                if (!currSig.Invisible)
                {
                    // A visible stamp raises a lower document version. A higher version is left as
                    // it is.
                    if (Document.DocumentVersion < 130)
                    {
                        Document.DocumentVersion = 130; // PDF version 1.3
                    }
                    Document.PDFFile.PromptReassemble = true;
                }

                // Font pro zobrazeni v PDF

                string signFont;

                signFont = "Free Serif, Unicode";

                if (Visible)
                {

                    // The font name is fixed just above, and each case sets up the stamp font in
                    // its own way.
                    switch (signFont)
                    {

                        case "Free Serif, Unicode":

                            // Embeds FreeSerif from the Fonts folder as a composite font. A
                            // missing .ttf file throws here and ends the call through the catch.
                            AddTrueTypeFont("FreeSerif", currSig.WidgetProps); 

                            break;

                        case "":
                            // nastaveni prazdneho
                            break;

                        case "Helvetica":

                            // implicitni" => Helvetica bez kodovani
                            break;


                        case "Helvetica, Win-1252":

                            // Standard Helvetica with WinAnsiEncoding. Its encoding object must be
                            // added to the widget as well as the font.
                            TElPDFSimpleFont helvWin1252 = new TElPDFSimpleFont();
                            helvWin1252.BaseFont = "Helvetica";
                            currSig.WidgetProps.AddFont(helvWin1252);

                            helvWin1252.EncodingObject = new TElPDFEncoding();
                            currSig.WidgetProps.AddFontObject(helvWin1252.EncodingObject);
                            helvWin1252.EncodingObject.BaseEncoding = "WinAnsiEncoding";

                            currSig.WidgetProps.SignerCaption = "Signer (€)"; // Kodovani Win-1252

                            // The stamp text is turned into code page 1252 bytes by
                            // UTF16ToWin1252.
                            currSig.WidgetProps.OnConvertStringToAnsi += new TSBPDFConvertStringToAnsiEvent(this.UTF16ToWin1252);

                            break;

                        case "Helvetica, Win-1250":

                            TElPDFSimpleFont helvWin1250 = new TElPDFSimpleFont();
                            helvWin1250.BaseFont = "Helvetica";

                            currSig.WidgetProps.AddFont(helvWin1250);

                            helvWin1250.EncodingObject = new TElPDFEncoding();
                            currSig.WidgetProps.AddFontObject(helvWin1250.EncodingObject);
                            helvWin1250.EncodingObject.BaseEncoding = "WinAnsiEncoding";

                            // The same Helvetica setup, but the text is converted with code page
                            // 1250 by UTF16ToWin1250.
                            currSig.WidgetProps.OnConvertStringToAnsi += new TSBPDFConvertStringToAnsiEvent(this.UTF16ToWin1250); // Kodovani Win-1250

                            break;

                        case "Helvetica, Auto Encoding":

                            // Lets the library adjust the encoding, asking LookupGlyphName for the
                            // glyph names of characters.
                            currSig.WidgetProps.AutoAdjustEncoding = true;

                            currSig.WidgetProps.OnLookupGlyphName += new TSBPDFLookupGlyphNameEvent(this.LookupGlyphName);//kodovani Autoencoding

                            currSig.WidgetProps.SignerCaption = "Signer (€)"; // Kodovani Auto-Encoding

                            break;

                        default:
                            // Any other name is used directly as the base name of a simple font.
                            TElPDFSimpleFont simpleFont = new TElPDFSimpleFont();
                            simpleFont.BaseFont = signFont;
                            currSig.WidgetProps.AddFont(simpleFont);
                            break;

                    }

                }

                // With automatic text off and the captions and header blank, the only text set for
                // the stamp is SignerInfo.
                currSig.WidgetProps.AutoText = false;
                currSig.WidgetProps.SignerCaption = "";
                currSig.WidgetProps.AlgorithmCaption = "";
                currSig.WidgetProps.AlgorithmInfo = "";
                currSig.WidgetProps.Header = "";

                string bytes;

                bytes = "";

                // Shows the first three bytes of the serial number as decimal numbers, each
                // followed by a space. A serial shorter than three bytes throws, and the call
                // fails through the catch.
                bytes = bytes + Cert.SerialNumber[0].ToString() + " ";
                bytes = bytes + Cert.SerialNumber[1].ToString() + " ";
                bytes = bytes + Cert.SerialNumber[2].ToString() + " ";

                string padding = string.Empty.PadLeft(50);

                string sigInfo;

                // Every line is indented by 50 spaces. The date uses the current culture's month
                // names, and minutes have two digits, so 14:05 shows as 14:05.
                sigInfo = padding + DateTime.Now.ToString("dd. MMMM yyyy H:mm") + "\r\n"; // CurrentCulture.DateTimeFormat.MonthNames
                // The next lines show the subject's CN, then OU with the serial bytes, then the
                // issuer's CN, each indented by the padding.
                sigInfo = sigInfo + padding + "CN=" + Cert.SubjectName.CommonName + "\r\n";
                sigInfo = sigInfo + padding + "OU=" + Cert.SubjectName.OrganizationUnit + ", ";
                sigInfo = sigInfo + "serialNumber=" + bytes + "\r\n";
                sigInfo = sigInfo + padding + "ISSUER CN=" + Cert.IssuerName.CommonName;


                currSig.WidgetProps.SignerInfo = sigInfo;

                currSig.WidgetProps.NoView = false;
                currSig.WidgetProps.ToggleNoView = false;

                // Without a background, the stamp has no image. With one, the image file is read
                // whole and set as a custom background.
                if (!signBackground)
                {
                    currSig.WidgetProps.BackgroundStyle = TSBPDFWidgetBackgroundStyle.pbsNoBackground;
                }
                else
                {
                    currSig.WidgetProps.BackgroundStyle = TSBPDFWidgetBackgroundStyle.pbsCustom;

                    // The image is read on every call. A missing file throws and fails the call.
                    FileStream SignImageFile = new FileStream(signImgPath, FileMode.Open);
                    byte[] tempimg;

                    try
                    {
                        tempimg = new byte[SignImageFile.Length];
                        SignImageFile.Read(tempimg, 0, tempimg.Length);
                    }
                    finally
                    {
                        SignImageFile.Close();
                    }

                    currSig.WidgetProps.Background.Width = signImgWidth;
                    currSig.WidgetProps.Background.Height = signImgHeight;
                    currSig.WidgetProps.Background.Data = tempimg;

                    // Scales the longer side to 60 and the other side in proportion. A 300 x 100
                    // image gives StretchX 60 and StretchY 20, and a square one takes the else
                    // branch with both at 60.
                    if (signImgWidth > signImgHeight)
                    {
                        currSig.WidgetProps.StretchX = 60;
                        currSig.WidgetProps.StretchY = signImgHeight * 60.0 / signImgWidth;
                    }
                    else
                    {
                        currSig.WidgetProps.StretchY = 60;
                        currSig.WidgetProps.StretchX = signImgWidth * 60.0 / signImgHeight;
                    }

                }

                // All automatic sizing and placement is off, so the fixed offsets, size and font
                // sizes below are used exactly.
                currSig.WidgetProps.AutoStretchBackground = false;
                currSig.WidgetProps.AutoFontSize = false;
                currSig.WidgetProps.AutoPos = false;
                currSig.WidgetProps.AutoSize = false;

                // These are the converted and possibly shifted positions from above, not the
                // thousandths stored in the fields.
                currSig.WidgetProps.OffsetX = stampX;
                currSig.WidgetProps.OffsetY = stampY;
                currSig.WidgetProps.Width = 170;
                currSig.WidgetProps.Height = 60;
                currSig.WidgetProps.TitleFontSize = 1;
                currSig.WidgetProps.TimestampFontSize = 4;
                currSig.WidgetProps.SectionTitleFontSize = 7;
                currSig.WidgetProps.SectionTextFontSize = 5;

                // The timestamp line is shown only when a TSA is configured.
                if (TSA)
                {
                    currSig.WidgetProps.ShowTimestamp = true;
                }
                else
                {
                    currSig.WidgetProps.ShowTimestamp = false;
                }

                // Clearing first makes sure the storage holds only this call's certificate.
                CertStorage.Clear();
                CertStorage.Add(Cert, true);

                if (!SignPades)
                {
                    // The plain handler gets the certificate, a PKCS#7 signature type, the
                    // "Adobe.PPKMS" filter name and SHA-256 as its hash algorithm.
                    PublicKeyHandler.CertStorage = CertStorage;

                    PublicKeyHandler.SignatureType = TSBPDFPublicKeySignatureType.pstPKCS7SHA1;

                    PublicKeyHandler.CustomName = "Adobe.PPKMS";

                    PublicKeyHandler.HashAlgorithm = SBConstants.Unit.SB_ALGORITHM_DGST_SHA256;
                }

                if (SignPades)
                {
                    // The PAdES handler gets the "Adobe.PPKLite" filter name, SHA-256 and the
                    // enhanced PAdES type.
                    AdvPublicKeyHandler.CertStorage = CertStorage;
                    AdvPublicKeyHandler.CustomName = "Adobe.PPKLite";
                    AdvPublicKeyHandler.HashAlgorithm = SBConstants.Unit.SB_ALGORITHM_DGST_SHA256;

                    AdvPublicKeyHandler.PAdESSignatureType = TSBPAdESSignatureType.pastEnhanced;
                }

                // The timestamp client is attached only to the handler in use. Its URL is taken
                // from TSAurl on every call.
                if (TSA)
                {
                    // Requests go through HTTPClient, so the TSA credentials and the certificate
                    // check set up in the constructor apply.
                    TSPClient.HTTPClient = HTTPClient;
                    TSPClient.HashAlgorithm = SBConstants.Unit.SB_ALGORITHM_DGST_SHA1;
                    TSPClient.URL = TSAurl;

                    if (!SignPades)
                    {
                        PublicKeyHandler.TSPClient = TSPClient;
                    }

                    if (SignPades)
                    {
                        AdvPublicKeyHandler.TSPClient = TSPClient;
                    }
                }

                if (SignPades)
                {
                    // No revocation data is gathered, and chain validation errors do not stop the
                    // PAdES signature.
                    AdvPublicKeyHandler.AutoCollectRevocationInfo = false;
                    AdvPublicKeyHandler.IgnoreChainValidationErrors = true;
                }
                
                // Encryption uses a new password handler each time, with AES and 128-bit keys for
                // streams and strings, encrypted metadata and every permission turned off.
                if (Encrypt)
                {
                    PasswordHandler = new TElPDFPasswordSecurityHandler();

                    Document.EncryptionHandler = PasswordHandler;

                    PasswordHandler.OwnerPassword = EncryptOwnerPass;
                    PasswordHandler.UserPassword = EncryptUserPass;

                    // Nastavit silne silne sifrovani
                    PasswordHandler.StreamEncryptionAlgorithm = SBConstants.Unit.SB_ALGORITHM_CNT_AES128;
                    PasswordHandler.StreamEncryptionKeyBits = 128;
                    PasswordHandler.StringEncryptionAlgorithm = SBConstants.Unit.SB_ALGORITHM_CNT_AES128;
                    PasswordHandler.StringEncryptionKeyBits = 128;
                    PasswordHandler.EncryptMetadata = true;

                    // DisableAll
                    PasswordHandler.Permissions.DisableAll();

                    // Signing and encryption are requested together here, before the document is
                    // closed.
                    Document.SignAndEncrypt();
                }


            bool SaveChanges;
            SaveChanges = true;

            // The save happens while the stream is still open. Closing the stream afterwards
            // releases the temp file for the copy.
            Document.Close(SaveChanges);

            DocStream.Close();

            // The output is overwritten if it exists, and the temp copy is removed right after.
            System.IO.File.Copy(tempFile, output, true);
            System.IO.File.Delete(tempFile);



             }
            catch (Exception ex)
            {
                // Any error from opening, configuring, saving or copying ends here. The finally
                // block still runs.
                ErrMessage = ex.Message;
                System.Windows.Forms.MessageBox.Show("Při pokusu o podepsání došlo k chybě SPDF-3: " + ex.Message );
                return false;
            }
            finally
            {
                // A refused or failed file is closed unsaved, its stream released and the temp copy
                // removed, so the same instance can go on with the next file.
                if (Document.Opened) Document.Close(false);
                // Closing a stream that is already closed has no effect, so the success path
                // passes through here unharmed.
                if (DocStream != null) DocStream.Close();
                // File.Delete does not throw when the file is already gone, as it is after a
                // successful copy.
                if (tempFile != null) System.IO.File.Delete(tempFile);
            }


            // Reached only when the try block finished without an exception.
            return true;
        }

        /// <summary>
        /// Accepts a TLS server certificate only if the .NET X509Chain can build a chain for it
        /// under the platform's default chain policy.
        /// </summary>
        void HTTPClient_OnCertificateValidate(object Sender, TElX509Certificate Certificate, ref bool Validate)
        {
            // Rejection is the starting value, so a null certificate or an error leaves the
            // certificate refused.
            Validate = false;

            if (Certificate == null)
            {
                return;
            }

            try
            {
                // The library certificate's DER bytes are turned into an X509Certificate2 so the
                // platform can build the chain.
                X509Chain chain = new X509Chain();
                Validate = chain.Build(new X509Certificate2(Certificate.CertificateBinary));
            }
            catch (Exception)
            {
                Validate = false;
            }
        }

        /// <summary>
        /// Builds a composite font with Identity-H encoding and a CIDFontType2 descendant from
        /// FontName.ttf in the Fonts folder, and adds all its parts to the widget. Metrics come
        /// from a .ufm file if one exists, or from fixed values plus .w and .ctg files for
        /// FreeSerif. For any other font without a .ufm, no metrics are set.
        /// </summary>
        void AddTrueTypeFont(string FontName, TElPDFSignatureWidgetProps Wid)
        {
            TElPDFCompositeFont T1_0 = new TElPDFCompositeFont();
            TElPDFCIDFont DescFont = new TElPDFCIDFont();
            TElPDFCIDSystemInfo SysInfo = new TElPDFCIDSystemInfo();
            TElPDFCIDFontDescriptor FontDesc = new TElPDFCIDFontDescriptor();

            // The folder is resolved against the program's start-up path, not the current
            // directory.
            string FontsDir = Application.StartupPath + @"\Fonts\";

            byte[] tempdata;

            System.IO.FileStream fs;

            // The whole TrueType file is read into memory and embedded as FontFile2.
            fs = new System.IO.FileStream(FontsDir + FontName + ".ttf", System.IO.FileMode.Open, System.IO.FileAccess.Read);
            try
            {
                tempdata = new byte[fs.Length];
                fs.Read(tempdata, 0, tempdata.Length);
            }
            finally
            {
                fs.Close();
            }

            //      Insert TTF data
            FontDesc.FontFile2 = tempdata;

            // Reads the .ufm text line by line. Lines starting with U give per-character widths
            // and glyph indexes, and the other keywords fill the font descriptor.
            if (File.Exists(FontsDir + FontName + ".ufm"))
            {       //  STANDARD UFM METRICS
                // Two bytes per code for every 16-bit code, holding the glyph index big-endian,
                // with zero where no entry is given.
                byte[] cidToGid = new byte[65536 * 2];

                FontDesc.Flags = 32;

                // A fixed "." decimal separator lets values such as -12.5 parse under any culture.
                System.Globalization.NumberFormatInfo MyInfo = new System.Globalization.NumberFormatInfo();
                MyInfo.NumberDecimalSeparator = ".";

                System.IO.StreamReader ListFile = new System.IO.StreamReader(FontsDir + FontName + ".ufm");

                while (true)
                {
                    string parser;
                    string[] param;

                    parser = ListFile.ReadLine();
                    if (parser == null) break;

                    parser = parser.Trim();
                    if (parser == "") continue;

                    // Splitting on single spaces means the positional indexes below assume fields
                    // separated by exactly one space.
                    param = parser.Split(' ');

                    if (param.Length < 2)
                    {
                        continue;
                    }

                    // U lines need at least 11 fields: field 1 is the code, 4 the width, 7 the
                    // glyph name and 10 the glyph index.
                    if (param[0] == "U")
                    {
                        if (param.Length < 11)
                        {
                            continue;
                        }

                        int code;
                        int glyphWidth;
                        code = int.Parse(param[1]);
                        glyphWidth = int.Parse(param[4]);

                        if (code >= 0)
                        {
                            int gid = int.Parse(param[10]);

                            // Only codes from 0 to 65534 with a positive glyph index enter the map
                            // and the width list.
                            if (code >= 0 && code < 65535 && gid > 0)
                            {
                                // Glyph index 300 is stored as bytes 1 and 44 at positions code*2
                                // and code*2+1.
                                cidToGid[code * 2] = (byte)(gid >> 8);
                                cidToGid[code * 2 + 1] = (byte)(gid & 0xFF);
                                DescFont.W.Add(code, glyphWidth);
                            }

                            // Only the entry for code 88 supplies XHeight, and only if it has more
                            // than 13 fields.
                            if ((param.Length > 13) && code == 88)
                            {
                                FontDesc.XHeight = int.Parse(param[13]);
                            }
                        }

                        // The first .notdef width becomes MissingWidth. A later one is taken only
                        // if the earlier width was zero.
                        if (param[7] == ".notdef")
                        {
                            if (FontDesc.MissingWidth == 0)
                            {
                                FontDesc.MissingWidth = glyphWidth;
                            }
                        }
                    }
                    else if (param[0] == "FontName")
                    {
                        FontDesc.FontName = param[1];
                    }
                    else if (param[0] == "Weight")
                    {
                        // Weight sets StemV to 120 for bold or black and to 70 otherwise, but only
                        // while StemV is still 0. An StdVW line always overwrites it, so StdVW
                        // wins whenever it is present.
                        if (FontDesc.StemV == 0)
                        {
                            parser = param[1].ToLower();

                            if (parser == "bold" || parser == "black")
                            {
                                FontDesc.StemV = 120;
                            }
                            else
                            {
                                FontDesc.StemV = 70;
                            }
                        }
                    }
                    else if (param[0] == "ItalicAngle")
                    {
                        // The angle is truncated to an integer, so -12.5 becomes -12. Any nonzero
                        // angle sets flag bit 64.
                        FontDesc.ItalicAngle = (int)double.Parse(param[1], MyInfo);
                        if (FontDesc.ItalicAngle != 0)
                        {
                            FontDesc.Flags |= 64;
                        }
                    }
                    else if (param[0] == "Ascender")
                    {
                        FontDesc.Ascent = int.Parse(param[1]);
                    }
                    else if (param[0] == "Descender")
                    {
                        FontDesc.Descent = int.Parse(param[1]);
                    }
                    else if (param[0] == "IsFixedPitch")
                    {
                        // Only the exact text "true" sets flag bit 1.
                        if (param[1] == "true")
                        {
                            FontDesc.Flags |= 1;
                        }
                    }
                    else if (param[0] == "FontBBox")
                    {
                        if (param.Length >= 5)
                        {
                            FontDesc.FontBBoxX1 = int.Parse(param[1]);
                            FontDesc.FontBBoxY1 = int.Parse(param[2]);
                            FontDesc.FontBBoxX2 = int.Parse(param[3]);
                            FontDesc.FontBBoxY2 = int.Parse(param[4]);
                        }
                    }
                    else if (param[0] == "CapHeight")
                    {
                        FontDesc.CapHeight = int.Parse(param[1]);
                    }
                    else if (param[0] == "StdVW")
                    {
                        FontDesc.StemV = int.Parse(param[1]);
                    }
                }
                ListFile.Close();
                // If no .notdef width was found, 600 is used.
                if (FontDesc.MissingWidth == 0)
                {
                    FontDesc.MissingWidth = 600;
                }
                DescFont.CIDToGIDMapData = cidToGid;    //  Insert CIDToGIDMap
            }
            else if (FontName == "FreeSerif")
            {	//  OUR UNS METRICS

                // FreeSerif without a .ufm gets these fixed metrics, a default width of 700,
                // widths from FreeSerif.w and the CID-to-glyph map from FreeSerif.ctg.
                FontDesc.FontName = FontName;
                FontDesc.Ascent = 1166;
                FontDesc.Descent = -446;
                FontDesc.CapHeight = 1166;
                FontDesc.Flags = 32;
                FontDesc.FontBBoxX1 = -672;
                FontDesc.FontBBoxY1 = -446;
                FontDesc.FontBBoxX2 = 1588;
                FontDesc.FontBBoxY2 = 1166;
                FontDesc.ItalicAngle = 0;
                FontDesc.StemV = 70;
                FontDesc.MissingWidth = 700;
                DescFont.DW = 700;

                // Each .w line is either "start width" or "start end width". For example, "32 250"
                // sets code 32 to 250, and "65 90 600" sets codes 65 to 90 to 600.
                System.IO.StreamReader ListFile = new System.IO.StreamReader(FontsDir + FontName + ".w");

                while (true)
                {
                    string parser;
                    int ptr;
                    parser = ListFile.ReadLine();
                    if (parser == null) break;

                    parser = parser.Trim();
                    if (parser == "") continue;

                    ptr = parser.IndexOf(' ');
                    if (ptr < 0) continue;

                    // Lines without a space are skipped. A field that is not an integer throws out
                    // of this method.
                    int start = int.Parse(parser.Substring(0, ptr));

                    parser = parser.Substring(ptr + 1);
                    parser = parser.Trim();

                    ptr = parser.IndexOf(' ');

                    // With two numbers, the second is the width of the single code.
                    if (ptr < 0)
                    {
                        int glyph = int.Parse(parser);

                        DescFont.W.Add(start, glyph);
                    }
                    else
                    {
                        // With three numbers, one width covers the whole range from start to end.
                        int end = int.Parse(parser.Substring(0, ptr));
                        int glyph = int.Parse(parser.Substring(ptr + 1));

                        DescFont.W.AddRange(start, end, glyph);
                    }
                }

                ListFile.Close();

                // LOAD UNL CID TO GLYPH INDEX MAP
                fs = new System.IO.FileStream(FontsDir + FontName + ".ctg", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                // The .ctg bytes are used unchanged as the CID-to-glyph map.
                tempdata = new byte[fs.Length];
                fs.Read(tempdata, 0, tempdata.Length);

                fs.Close();

                //  INSERT CIDToGIDMap
                DescFont.CIDToGIDMapData = tempdata;

            }

            // The composite font takes its base name from the descriptor, and the stamp refers to
            // it by the resource name "T1_0".
            T1_0.BaseFont = FontDesc.FontName;
            T1_0.Encoding = "Identity-H";
            T1_0.ResourceName = "T1_0";
            T1_0.DescendantFonts = DescFont;

            // Adobe registry with UCS ordering, paired with Identity-H, so character codes in the
            // text are used directly as CIDs.
            SysInfo.Registry = "Adobe";
            SysInfo.Ordering = "UCS";

            // The descendant shares the base name and points to the system info and descriptor
            // built above.
            DescFont.Subtype = "CIDFontType2";
            DescFont.BaseFont = FontDesc.FontName;
            DescFont.CIDSystemInfo = SysInfo;
            DescFont.FontDescriptor = FontDesc;

            // Both fonts and both supporting objects are added, so every object the composite font
            // refers to is written with the stamp.
            Wid.AddFont(T1_0);
            Wid.AddFont(DescFont);
            Wid.AddFontObject(SysInfo);
            Wid.AddFontObject(FontDesc);
        }

        /// <summary>
        /// Glyph-name callback for auto encoding. It gives "Euro" for code 8364 and an empty name
        /// for every other code.
        /// </summary>
        string LookupGlyphName(object sender, int UCS)
        {
            switch (UCS)
            {
                case 8364:
                    {
                        return "Euro";
                    }
                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// Converts stamp text with code page 1252. Characters outside that page are replaced by
        /// the encoder's default fallback.
        /// </summary>
        byte[] UTF16ToWin1252(object sender, string str)
        {
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Same as UTF16ToWin1252 but with code page 1250.
        /// </summary>
        byte[] UTF16ToWin1250(object sender, string str)
        {
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1250);
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// A variant of the core method that always uses the advanced handler in basic PAdES mode.
        /// It takes the stamp offsets as given, without page scaling or overlap shifting, and
        /// leaves out the date line and encryption.
        /// </summary>
        private bool SignPDFpades_nepouziva_se(string input, string output)
        {
           
            try
            {

                bool lDocOpened = false; 

                string tempFile;

                tempFile = System.IO.Path.GetTempFileName();

                System.IO.File.Copy(input, tempFile, true);

                System.IO.FileStream DocStream = new System.IO.FileStream(tempFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);

                Document.Open(DocStream);

                //Check if document is encrypted
                if (Document.Encrypted)
                {
                    MessageBox.Show("Dokument je zašifrován a nemůže být podepsán.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                int signIndex;
                signIndex = Document.AddSignature();

                TElPDFSignature currSig = Document.get_Signatures(signIndex);

                AdvPublicKeyHandler = new TElPDFAdvancedPublicKeySecurityHandler();
                currSig.Handler = AdvPublicKeyHandler;

                currSig.AuthorName = Contact;
                currSig.SigningTime = DateTime.Now.ToUniversalTime();
                currSig.Reason = Reason;
                currSig.Location = Location;
                currSig.Invisible = !Visible;

                // Velikost podpisu 170 x 60

                if (SignFirstPage)
                {
                    currSig.Page = 0;
                }
                else
                {
                    currSig.Page = Document.PageInfoCount;
                }

                Cert = SystemStore.get_Certificates(CertIndex);

                // Font pro zobrazeni v PDF

                string signFont;

                signFont = "Free Serif, Unicode";

                if (Visible)
                {

                    switch (signFont)
                    {

                        case "Free Serif, Unicode":

                            AddTrueTypeFont("FreeSerif", currSig.WidgetProps);

                            break;

                        case "":
                            // nastaveni prazdneho
                            break;

                        case "Helvetica":

                            // implicitni" => Helvetica bez kodovani
                            break;


                        case "Helvetica, Win-1252":

                            TElPDFSimpleFont helvWin1252 = new TElPDFSimpleFont();
                            helvWin1252.BaseFont = "Helvetica";
                            currSig.WidgetProps.AddFont(helvWin1252);

                            helvWin1252.EncodingObject = new TElPDFEncoding();
                            currSig.WidgetProps.AddFontObject(helvWin1252.EncodingObject);
                            helvWin1252.EncodingObject.BaseEncoding = "WinAnsiEncoding";

                            currSig.WidgetProps.SignerCaption = "Signer (€)"; // Kodovani Win-1252

                            currSig.WidgetProps.OnConvertStringToAnsi += new TSBPDFConvertStringToAnsiEvent(UTF16ToWin1252);

                            break;

                        case "Helvetica, Win-1250":

                            TElPDFSimpleFont helvWin1250 = new TElPDFSimpleFont();
                            helvWin1250.BaseFont = "Helvetica";

                            currSig.WidgetProps.AddFont(helvWin1250);

                            helvWin1250.EncodingObject = new TElPDFEncoding();
                            currSig.WidgetProps.AddFontObject(helvWin1250.EncodingObject);
                            helvWin1250.EncodingObject.BaseEncoding = "WinAnsiEncoding";

                            currSig.WidgetProps.OnConvertStringToAnsi += new TSBPDFConvertStringToAnsiEvent(UTF16ToWin1250); // Kodovani Win-1250

                            break;

                        case "Helvetica, Auto Encoding":

                            currSig.WidgetProps.AutoAdjustEncoding = true;

                            currSig.WidgetProps.OnLookupGlyphName += new TSBPDFLookupGlyphNameEvent(LookupGlyphName);//kodovani Autoencoding

                            currSig.WidgetProps.SignerCaption = "Signer (€)"; // Kodovani Auto-Encoding

                            break;

                        default:
                            TElPDFSimpleFont simpleFont = new TElPDFSimpleFont();
                            simpleFont.BaseFont = signFont;
                            currSig.WidgetProps.AddFont(simpleFont);
                            break;

                    }

                }

                currSig.WidgetProps.AutoText = false;
                currSig.WidgetProps.SignerCaption = "";
                currSig.WidgetProps.AlgorithmCaption = "";
                currSig.WidgetProps.AlgorithmInfo = "";
                currSig.WidgetProps.Header = "";

                string bytes;

                bytes = "";

                bytes = bytes + Cert.SerialNumber[0].ToString() + " ";
                bytes = bytes + Cert.SerialNumber[1].ToString() + " ";
                bytes = bytes + Cert.SerialNumber[2].ToString() + " ";

                string padding = string.Empty.PadLeft(50);

                string sigInfo;

                sigInfo = padding + "CN=" + Cert.SubjectName.CommonName + "\r\n";
                sigInfo = sigInfo + padding + "OU=" + Cert.SubjectName.OrganizationUnit + ", ";
                sigInfo = sigInfo + "serialNumber=" + bytes + "\r\n";
                sigInfo = sigInfo + padding + "ISSUER CN=" + Cert.IssuerName.CommonName;


                currSig.WidgetProps.SignerInfo = sigInfo;

                currSig.WidgetProps.NoView = false;
                currSig.WidgetProps.ToggleNoView = false;

                // Here the background depends on whether an image path is given, not on
                // signBackground.
                if (signImgPath == "")
                {
                    currSig.WidgetProps.BackgroundStyle = TSBPDFWidgetBackgroundStyle.pbsNoBackground;

                }
                else
                {

                    currSig.WidgetProps.BackgroundStyle = TSBPDFWidgetBackgroundStyle.pbsCustom;

                    FileStream SignImageFile = new FileStream(signImgPath, FileMode.Open);
                    byte[] tempimg;

                    try
                    {
                        tempimg = new byte[SignImageFile.Length];
                        SignImageFile.Read(tempimg, 0, tempimg.Length);
                    }
                    finally
                    {
                        SignImageFile.Close();
                    }

                    currSig.WidgetProps.Background.Data = tempimg;
                    currSig.WidgetProps.Background.Width = signImgWidth;
                    currSig.WidgetProps.Background.Height = signImgHeight;
                }

                // Both stretch values are fixed at 60 whatever the image's proportions.
                currSig.WidgetProps.StretchX = 60;
                currSig.WidgetProps.StretchY = 60;
                currSig.WidgetProps.AutoStretchBackground = false;

                currSig.WidgetProps.AutoFontSize = false;
                currSig.WidgetProps.AutoPos = false;
                currSig.WidgetProps.AutoSize = false;

                // The stored values are used directly as page offsets, with no conversion from
                // thousandths.
                currSig.WidgetProps.OffsetX = signposX; // signposX
                currSig.WidgetProps.OffsetY = signposY; // signposY
                currSig.WidgetProps.Width = 170;
                currSig.WidgetProps.Height = 60;
                currSig.WidgetProps.TitleFontSize = 1;
                currSig.WidgetProps.TimestampFontSize = 4;
                currSig.WidgetProps.SectionTitleFontSize = 7;
                currSig.WidgetProps.SectionTextFontSize = 5;

                if (TSA)
                {
                    currSig.WidgetProps.ShowTimestamp = true;
                }

                // A new storage replaces the shared one here, so Dispose later releases this one.
                CertStorage = new TElMemoryCertStorage();
                CertStorage.Clear();
                CertStorage.Add(Cert, true);

                AdvPublicKeyHandler.CertStorage = CertStorage;

                // Basic PAdES type, where the core method uses the enhanced type.
                AdvPublicKeyHandler.PAdESSignatureType = TSBPAdESSignatureType.pastBasic;

                if (TSA)
                {
                    TSPClient.HTTPClient = HTTPClient;

                    TSPClient.URL = TSAurl;
                    TSPClient.HashAlgorithm = SBConstants.Unit.SB_ALGORITHM_DGST_SHA1;

                    AdvPublicKeyHandler.TSPClient = TSPClient;
                }
                else
                {
                    // Clearing the client stops a timestamp client left from an earlier call from
                    // being used.
                    AdvPublicKeyHandler.TSPClient = null;
                }

                AdvPublicKeyHandler.AutoCollectRevocationInfo = false;
                AdvPublicKeyHandler.IgnoreChainValidationErrors = true;

                // Set to true just before closing, so Close saves the signed document.
                lDocOpened = true;

                if (Document != null)
                {
                    Document.Close(lDocOpened);
                }

                DocStream.Close();

                System.IO.File.Copy(tempFile, output, true);
                System.IO.File.Delete(tempFile);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Signing failed: " + ex.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Releases the shared library objects created by the constructor. The instance must not be
        /// used after this.
        /// </summary>
        public void Dispose()
        {
            Document.Dispose();
            PublicKeyHandler.Dispose();
            
            CertStorage.Dispose();
            SystemStore.Dispose();
            HTTPClient.Dispose();
            TSPClient.Dispose();

            m_LocalRevInfo.Dispose();
        }

    }
}
