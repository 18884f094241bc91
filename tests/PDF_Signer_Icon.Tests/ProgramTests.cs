using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static PDF_Signer_Icon.Tests.TestEnvironment;

namespace PDF_Signer_Icon.Tests
{
    /// <summary>
    /// The window is driven through reflection on its private handlers and control fields, so
    /// renaming any of them in Main breaks these tests at run time, not at compile time.
    /// </summary>
    public class ProgramTests
    {
        const string SettingsKey = "SOFTWARE\\Renbera PDF Signer Icon";

        /// <summary>
        /// Forces TestEnvironment's static constructor to run first. It points HOME, the config
        /// folder and the Mono registry at a temporary root, so ResetSettings deletes only the
        /// tests' own key.
        /// </summary>
        static ProgramTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TestEnvironment).TypeHandle);
        }

        static void ResetSettings()
        {
            // With false, a missing key is not an error, so resetting an already empty registry
            // does nothing.
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
        }

        /// <summary>Starts the settings window as the program does, answering its message boxes.</summary>
        static Main Start(out System.Collections.Generic.List<string> messages, params string[] args)
        {
            // Main_Shown is called directly instead of showing the form. Loading then runs
            // synchronously inside Dialogs.Answer, and every message box it opens is captured.
            Main main = new Main(args);
            messages = Dialogs.Answer(() => Call(main, "Main_Shown", null, EventArgs.Empty));
            return main;
        }

        static string Text(Main main, string control)
        {
            return Get<Control>(main, control).Text;
        }

        [Fact]
        public void SettingsWindowShowsLicenceStatusAndCertificate()
        {
            ResetSettings();
            System.Collections.Generic.List<string> messages;
            Main main = Start(out messages);
            // With no key stored, the invalid-licence box is the only one at start. A second box
            // would mean that loading settings or the certificate failed.
            Assert.Equal(new[] { "Neplatná licence." }, messages);
            Assert.Contains("nebyl zadán licenční klíč", Text(main, "tbStatus"));
            // The environment's certificate expires a year after it is made, so the day count
            // starts with 36 (364 to 366 depending on rounding and leap years).
            Assert.Contains("vyprší za 36", Text(main, "lblPlatnost"));
            Assert.Equal("Určený k podpisu. Není kvalifikovaný.", Text(main, "lblDruh"));
        }

        [Fact]
        public void SettingsAreSavedAndShownAtNextStart()
        {
            ResetSettings();
            System.Collections.Generic.List<string> messages;
            Main main = Start(out messages);
            Get<TextBox>(main, "tbReason").Text = "Schválení smlouvy";
            Get<TextBox>(main, "tbLocation").Text = "Brno";
            Get<CheckBox>(main, "chkBackup").Checked = false;
            Get<CheckBox>(main, "chkVisibleSign").Checked = true;
            Get<CheckBox>(main, "chkPades").Checked = true;
            Get<RadioButton>(main, "rbPageLast").Checked = true;
            Get<RadioButton>(main, "rbCoord").Checked = true;
            Get<TextBox>(main, "tbPosX").Text = "300";
            Get<TextBox>(main, "tbPosY").Text = "200";
            Get<CheckBox>(main, "chkTSA").Checked = true;
            Get<RadioButton>(main, "rbTimestampCom").Checked = true;
            Get<TextBox>(main, "tbTSAusername").Text = "uzivatel";
            Get<TextBox>(main, "tbTSApassword").Text = "heslo";
            Get<CheckBox>(main, "chkEncrypt").Checked = true;
            Get<TextBox>(main, "tbEncryptUserPass").Text = "tajne";
            // Closing is what saves the settings. The handler gets null arguments, so it must not
            // read its event args.
            Call(main, "Main_FormClosing", null, null);

            // A new Main reads the registry again, so these checks prove the values were written
            // and not just kept in the controls.
            main = Start(out messages);
            Assert.DoesNotContain(messages, m => m.Contains("chyba"));
            Assert.Equal("Schválení smlouvy", Text(main, "tbReason"));
            Assert.Equal("Brno", Text(main, "tbLocation"));
            Assert.False(Get<CheckBox>(main, "chkBackup").Checked);
            Assert.True(Get<CheckBox>(main, "chkVisibleSign").Checked);
            Assert.True(Get<CheckBox>(main, "chkPades").Checked);
            Assert.True(Get<RadioButton>(main, "rbPageLast").Checked);
            Assert.True(Get<RadioButton>(main, "rbCoord").Checked);
            Assert.Equal("300", Text(main, "tbPosX"));
            Assert.Equal("200", Text(main, "tbPosY"));
            Assert.True(Get<CheckBox>(main, "chkTSA").Checked);
            Assert.True(Get<RadioButton>(main, "rbTimestampCom").Checked);
            // The URL box is never typed into here; selecting rbTimestampCom alone must bring back
            // the stored commercial URL.
            Assert.Equal(Settings().TSAurlKomercni, Text(main, "tbTSAURL"));
            Assert.Equal("uzivatel", Text(main, "tbTSAusername"));
            Assert.Equal("heslo", Text(main, "tbTSApassword"));
            Assert.True(Get<CheckBox>(main, "chkEncrypt").Checked);
            Assert.Equal("tajne", Text(main, "tbEncryptUserPass"));

            // coordinates that are not a number keep the saved ones, and the rest is still saved
            Get<TextBox>(main, "tbPosX").Text = "";
            Get<TextBox>(main, "tbReason").Text = "Jiný důvod";
            Call(main, "Main_FormClosing", null, null);
            Assert.Equal("Jiný důvod", Settings().reason);
            Assert.Equal(300, Settings().signposX);
        }

        [Fact]
        public void LicenceKeyIsStoredAndRefused()
        {
            ResetSettings();
            System.Collections.Generic.List<string> messages;
            Main main = Start(out messages);
            // The licence dialog is neither a message box nor a file dialog, so it goes to the
            // answer callback. It must hold exactly one text box and one button.
            Dialogs.Answer(() => Call(main, "btnKeyUpdate_Click", null, EventArgs.Empty), answer: form =>
            {
                form.Controls.OfType<TextBox>().Single().Text = "ABCD-1234";
                form.Controls.OfType<Button>().Single().PerformClick();
            });
            Assert.Equal("ABCD-1234", Settings().regkey);
            // The refused key is still stored, and the status names it.
            Assert.Contains("ABCD-1234 není platný", Text(main, "tbStatus"));
        }

        [Fact]
        public void LokatorClickSetsThePosition()
        {
            System.Collections.Generic.List<string> messages;
            Main main = Start(out messages);
            Call(main, "btnLokator_Click", null, EventArgs.Empty);
            // The call returns with the locator still open, so it is shown modelessly. Single
            // fails if another locator is already open.
            Lokator lokator = Application.OpenForms.OfType<Lokator>().Single();
            Panel page = Get<Panel>(lokator, "page");
            // Left click at half the panel width, on its top edge (y = 0).
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, page.ClientSize.Width / 2, 0, 0);
            // OnMouseClick is protected, so it is invoked by reflection to raise MouseClick as a
            // real click would.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { click });
            Configuration conf = Get<Configuration>(main, "conf");
            // The expected numbers imply a 0–1000 scale on both axes with Y counted from the
            // bottom: half the width gives 500 and the top edge gives 1000.
            Assert.Equal(500, conf.signposX);
            Assert.Equal(1000, conf.signposY);
        }

        [Fact]
        public void SignatureImageIsConvertedToJpeg2000()
        {
            string jpg = Path.Combine(NewFolder(), "podpis.jpg");
            new Bitmap(120, 60).Save(jpg, ImageFormat.Jpeg);
            System.Collections.Generic.List<string> messages;
            Main main = Start(out messages);
            // The converted image always lands here under this fixed name. Deleting it first lets
            // the wait below prove a new conversion.
            string jp2 = Path.Combine(Application.UserAppDataPath, "PDFsignerBackground.JP2");
            File.Delete(jp2);
            Dialogs.Answer(() => Call(main, "btnImage_Click", null, EventArgs.Empty), jpg);
            // Conversion finishes after the click handler returns, so this polls up to 50 × 200 ms
            // = 10 s.
            for (int i = 0; i < 50 && !File.Exists(jp2); i++) Thread.Sleep(200);
            Assert.True(File.Exists(jp2));
            Configuration saved = Settings();
            Assert.Equal(jp2, saved.signImgPath);
            // Height and width come from the 120 × 60 source bitmap.
            Assert.Equal(60, saved.signImgHeight);
            Assert.Equal(120, saved.signImgWidth);

            string png = Path.ChangeExtension(jpg, ".png");
            new Bitmap(120, 60).Save(png, ImageFormat.Png);
            messages = Dialogs.Answer(() => Call(main, "btnImage_Click", null, EventArgs.Empty), png);
            // The check is on the file name: a readable PNG is still refused.
            Assert.Contains("Soubor obrázku nekončí na .jpg", messages);
        }

        [Fact]
        public void NoCertificateGivesTheProgramsMessage()
        {
            Configuration conf = Settings();
            conf.reason = "Schválení";
            conf.SaveConfig();
            // Moving the only certificate file empties the store. The finally block puts it back
            // so later tests can sign.
            File.Move(CertificateFile, CertificateFile + ".away");
            try
            {
                System.Collections.Generic.List<string> messages;
                Main main = Start(out messages);
                Assert.StartsWith("V osobním úložišti uživatele nebyl nalezen žádný certifikát.", messages[0]);
                // Two boxes in this order: nothing found, then the load failure.
                Assert.StartsWith("Problém s nahrátím certifikátu", messages[1]);
                // closing the unset window keeps the stored settings
                Call(main, "Main_FormClosing", null, null);
                Assert.Equal("Schválení", Settings().reason);
            }
            finally
            {
                File.Move(CertificateFile + ".away", CertificateFile);
            }
        }

        [Fact]
        public void EveryStartLeavesTheDesktopShortcut()
        {
            string link = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "PDF Signer.lnk");
            File.Delete(link);
            System.Collections.Generic.List<string> messages;
            Start(out messages, "/createicon");
            // The test expects the .lnk to contain only the executable path as text.
            Assert.Equal(typeof(Main).Assembly.Location, File.ReadAllText(link));
        }

        [Fact]
        public void RightClickMenuIsRegisteredForPdf()
        {
            // The entry is written both for the extension and for the AcroExch ProgID, so it is
            // checked under each.
            Settings().addRightClickMenu();
            foreach (string type in new[] { ".pdf", "AcroExch.Document.7" })
            {
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(type + "\\shell\\Elektronicky podepsat");
                Assert.Equal("Elektronicky podepsat", key.GetValue(null));
                // Both the executable and %L are quoted, so paths with spaces arrive as single
                // arguments.
                Assert.Equal("\"" + Application.ExecutablePath + "\" \"%L\"", key.OpenSubKey("command").GetValue(null));
            }
        }

        [Fact]
        public void UpdateButtonExplainsHowToUpdate()
        {
            System.Collections.Generic.List<string> messages;
            Main main = Start(out messages);
            messages = Dialogs.Answer(() => Call(main, "btnUpdate_Click", null, EventArgs.Empty));
            Assert.StartsWith("Pro aktualizaci aplikace ji spusťte ze START menu", messages.Single());
        }

        [Fact]
        public void NewSettingsHaveTheirDefaults()
        {
            ResetSettings();
            Configuration conf = Settings();
            Assert.False(conf.configured);
            Assert.Equal("", conf.regkey);
            Assert.True(conf.createbackup);
            Assert.False(conf.visiblesign);
            Assert.True(conf.signfirstpage);
            Assert.Equal((int)SignPosition.UpLeft, conf.signposition);
            Assert.False(conf.TSA);
            // A fresh configuration points the timestamp URL and user at the test authority
            // values.
            Assert.Equal(conf.TSAurlTestovaci, conf.TSAurl);
            Assert.Equal(conf.TSAuserTestovaci, conf.TSAusername);
            Assert.False(conf.Encrypt);
        }

        [Fact]
        public void SavedSettingsLoadBack()
        {
            Configuration conf = Settings();
            conf.certID = 2;
            conf.signtype = 1;
            conf.signposition = (int)SignPosition.Custom;
            conf.signposX = 123;
            conf.signposY = 456;
            conf.signBackground = true;
            conf.signImgPath = "/tmp/obrazek.JP2";
            conf.signImgHeight = 80;
            conf.signImgWidth = 160;
            conf.TSAtype = 2;
            conf.EncryptOwnerPass = "vlastnik";
            conf.SaveConfig();
            Configuration loaded = Settings();
            Assert.Equal(2, loaded.certID);
            Assert.Equal(1, loaded.signtype);
            Assert.Equal((int)SignPosition.Custom, loaded.signposition);
            Assert.Equal(123, loaded.signposX);
            Assert.Equal(456, loaded.signposY);
            Assert.True(loaded.signBackground);
            Assert.Equal("/tmp/obrazek.JP2", loaded.signImgPath);
            Assert.Equal(80, loaded.signImgHeight);
            Assert.Equal(160, loaded.signImgWidth);
            Assert.Equal(2, loaded.TSAtype);
            Assert.Equal("vlastnik", loaded.EncryptOwnerPass);
            // version is filled in on save or load even though it is not set here.
            Assert.NotNull(loaded.version);
            // Resets afterwards so the custom position and image path do not leak into later
            // Settings() calls.
            ResetSettings();
        }

        /// <summary>
        /// Rows are key usage, issuer (null means self-issued), days left, kind text, kind colour
        /// and validity colour. Only the listed qualified CA issuer turns the kind green. Ten days
        /// left colours validity blue, and an expired certificate turns it red and shows the expiry
        /// box.
        /// </summary>
        [Theory]
        [InlineData(Org.BouncyCastle.Asn1.X509.KeyUsage.DigitalSignature, null, 365, "Určený k podpisu. Není kvalifikovaný.", "Blue", "Green")]
        [InlineData(Org.BouncyCastle.Asn1.X509.KeyUsage.DigitalSignature, "CN=I.CA Qualified 2 CA, C=CZ", 10, "Určený k podpisu. Kvalifikovaný.", "Green", "Blue")]
        [InlineData(Org.BouncyCastle.Asn1.X509.KeyUsage.KeyEncipherment, null, 365, "Není určený k podpisu.", "Red", "Green")]
        [InlineData(Org.BouncyCastle.Asn1.X509.KeyUsage.DigitalSignature, null, -1, "Určený k podpisu. Není kvalifikovaný.", "Blue", "Red")]
        public void CertificateLabelsShowKindAndValidity(int keyUsage, string issuer, int daysLeft, string kind, string kindColor, string validityColor)
        {
            Main main = new Main(new string[0]);
            Set(main, "conf", Settings());
            // The extra hour keeps, for example, 10 days from counting as 9 when SetupForm runs a
            // moment later.
            Set(main, "XCertificate", Certificate("CN=Jan Novák, O=Firma, C=CZ", issuer, keyUsage, DateTime.Now.AddDays(daysLeft).AddHours(1)));
            System.Collections.Generic.List<string> messages = Dialogs.Answer(() => Call(main, "SetupForm"));
            Assert.Equal(kind, Text(main, "lblDruh"));
            Assert.Equal(kindColor, Get<Label>(main, "lblDruh").ForeColor.Name);
            Assert.Equal(validityColor, Get<Label>(main, "lblPlatnost").ForeColor.Name);
            Assert.Equal(daysLeft < 0, messages.Contains("Platnost vybraného podpisového certifikátu vypršela."));
        }

        [Fact]
        public void CertificateNamesAreShortenedForTheList()
        {
            Main main = new Main(new string[0]);
            // Only CN and O (in parentheses) are kept from the subject, followed by " - " ready
            // for the issuer. OU and C are dropped.
            Assert.Equal("Jan Novák (Firma s.r.o.) - ", Call(main, "ProcessSubjectName", "CN=Jan Novák, OU=Účetní, O=Firma s.r.o., C=CZ"));
            Assert.Equal("Test CA", Call(main, "ProcessIssuerName", "SERIALNUMBER=12345, CN=Test CA, O=Autorita, C=CZ"));
            // An issuer without a CN gives an empty name.
            Assert.Equal("", Call(main, "ProcessIssuerName", "O=Autorita, C=CZ"));
        }

        [Fact]
        public void RandomStringIsUppercaseLetters()
        {
            Main main = new Main(new string[0]);
            string first = (string)Call(main, "RandomString", 10);
            Assert.Matches("^[A-Z]{10}$", first);
            // Two 10-letter draws colliding has a chance of 26^-10, so a repeat means the
            // generator is not random.
            Assert.NotEqual(first, Call(main, "RandomString", 10));
        }
    }
}
