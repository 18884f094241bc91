/*
 * Keeps the program's settings as string values under one key in the current user's registry and
 * mirrors them in public fields. The constructor first runs TestConfig, which creates the key or
 * fills in any missing value with a default. It then runs LoadConfig, which parses those strings
 * into the fields, and finally recreates a desktop shortcut. Callers change the fields and call
 * SaveConfig to write them all back. The class can also add a shell context-menu verb for PDF
 * files under HKEY_CLASSES_ROOT and run a ClickOnce update check. Most failures are shown in a
 * message box rather than thrown.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Deployment.Application;

namespace PDF_Signer_Icon
{
    /// <summary>
    /// Public mutable fields hold the settings; there are no properties or validation, so whatever
    /// a caller assigns is written as-is by SaveConfig.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Stored in the registry as the text "True" or "False" from bool.ToString(), which is what
        /// Boolean.Parse in LoadConfig expects back.
        /// </summary>
        public bool configured;
        public String regkey;
        /// <summary>
        /// Stored as a decimal string and read back with Int32.Parse; a non-numeric registry value
        /// makes LoadConfig stop at this field.
        /// </summary>
        public int certID;
        public bool createbackup;
        public bool visiblesign;
        public bool signfirstpage;
        /// <summary>
        /// Not set in TestConfig's first-run branch, so on a new install it is written with the int
        /// default 0, which matches the "0" the fill-in branch uses.
        /// </summary>
        public int signtype;
        public int signposition;
        public int signposX;
        public int signposY;
        public bool signBackground; // obrázek na pozadí
        public string signImgPath; // cesta k obrázku
        public int signImgHeight; //Výška obrázku
        public int signImgWidth; //Šířka obrázku
        public string reason;
        public string contact;
        public string location;
        public string version;
        public string authorisation;
        public bool TSA;
        public int TSAtype;
        public string TSAurl;
        public string TSAusername;
        public string TSApassword;
        /// <summary>
        /// The three test values are the defaults TestConfig gives TSAurl, TSAusername and
        /// TSApassword, both on first run and when one of those registry values is missing.
        /// </summary>
        public string TSAurlTestovaci = "https://www.postsignum.cz/DEMOTSA/TSS_user/";
        public string TSAuserTestovaci = "demoTSA";
        public string TSApasswordTestovaci = "<TSA_DEMO_PASSWORD>";
        public string TSAurlKomercni = "https://tsa.postsignum.cz:444/TSS/HttpTspServer/";
        public string TSAurlBalicek = "https://www.postsignum.cz/TSS/TSS_user/";
        public bool Encrypt;
        public string EncryptOwnerPass;
        public string EncryptUserPass;

        /// <summary>
        /// The order matters: TestConfig has to guarantee every value exists before LoadConfig
        /// reads it, because a missing value makes GetValue return null and the following ToString
        /// throw. Every new instance also rewrites the desktop shortcut.
        /// </summary>
        public Configuration()
        {
            // zkontroluje, jestli je aplikace nakonfigurovaná, pokud ne nakonfiguruje ji
            TestConfig();
            // načte vlastnosti programu
            LoadConfig();
            // vytvoří zástupce na ploše
            appShortcutToDesktop("PDF Signer");
        }

        // načte informace o konfiguraci programu
        public void LoadConfig()
        {
            RegistryKey rk = null;
            try
            {
                // This runs TestConfig again, so LoadConfig also works when called on its own
                // after the key or some of its values have been deleted; missing values come back
                // as defaults before they are parsed.
                TestConfig();
                // The key is opened read-only here; if it still does not exist, rk is null, the
                // next line throws and the catch shows the message.
                rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Renbera PDF Signer Icon");
                // Fields are assigned one at a time in this order, so one bad value leaves it and
                // every later field unchanged. For example, if SignposX holds "abc", Int32.Parse
                // throws a FormatException, and signposX through EncryptUserPass, plus version and
                // authorisation, keep their previous values.
                configured = Boolean.Parse(rk.GetValue("Configured").ToString());
                regkey = rk.GetValue("RegKey").ToString();
                reason = rk.GetValue("Reason").ToString();
                contact = rk.GetValue("Contact").ToString();
                location = rk.GetValue("Location").ToString();
                certID = Int32.Parse(rk.GetValue("CertificateID").ToString());
                createbackup = Boolean.Parse(rk.GetValue("CreateBackup").ToString());
                visiblesign = Boolean.Parse(rk.GetValue("VisibleSign").ToString());
                signfirstpage = Boolean.Parse(rk.GetValue("SignFirstPage").ToString());
                signtype = Int32.Parse(rk.GetValue("SignType").ToString());
                signposition = Int32.Parse(rk.GetValue("Signposition").ToString());
                signposX = Int32.Parse(rk.GetValue("SignposX").ToString());
                signposY = Int32.Parse(rk.GetValue("SignposY").ToString());
                signBackground = Boolean.Parse(rk.GetValue("SignBackground").ToString());
                signImgPath = rk.GetValue("SignImgPath").ToString();
                signImgHeight = Int32.Parse(rk.GetValue("SignImgHeight").ToString());
                signImgWidth = Int32.Parse(rk.GetValue("SignImgWidth").ToString());
                TSA = Boolean.Parse(rk.GetValue("TSA").ToString());
                TSAtype = Int32.Parse(rk.GetValue("TSAtype").ToString());
                TSAurl = rk.GetValue("TSAurl").ToString();
                TSAusername = rk.GetValue("TSAusername").ToString();
                TSApassword = rk.GetValue("TSApassword").ToString();
                Encrypt = Boolean.Parse(rk.GetValue("Encrypt").ToString());
                EncryptOwnerPass = rk.GetValue("EncryptOwnerPass").ToString();
                EncryptUserPass = rk.GetValue("EncryptUserPass").ToString();
                // version is not stored in the registry; it is taken from the running assembly's
                // version each time settings are loaded.
                System.Reflection.Assembly CurrAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                version = CurrAssembly.GetName().Version.ToString();
                authorisation = "Renbera s.r.o.";
            }
            catch (Exception ex)
            {
                MessageBox.Show("LoadConfig chyba: " + ex.Message);

            }
            finally
            {
                // The key is closed in finally so the handle is released whether or not parsing
                // failed.
                if (rk != null) rk.Close();
            }
        }

        // zkontroluje, jestli je aplikace nakonfigurovaná, pokud ne nakonfiguruje ji
        // pokud chybí nějaká položka v konfiguraci, vytvoří ji
        private void TestConfig()
        {
            RegistryKey rk = null;
            try
            {

                // Opened writable because the else branch may add missing values to an existing
                // key.
                rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Renbera PDF Signer Icon", true);
                // A null key means first run: the fields get their defaults, the key is created,
                // and SaveConfig writes every field, so the registry and the fields agree from the
                // start.
                if (rk == null)
                {
                    configured = false;
                    regkey = "";
                    certID = 0;
                    reason = "";
                    contact = "";
                    location = "";
                    createbackup = true;
                    visiblesign = false;
                    signfirstpage = true;
                    signImgPath = "";
                    TSA = false;
                    TSAtype = 0;
                    TSAurl = TSAurlTestovaci;
                    TSAusername = TSAuserTestovaci;
                    TSApassword = TSApasswordTestovaci;
                    Encrypt = false;
                    EncryptOwnerPass = "";
                    EncryptUserPass = "";
                    // The key created here is not used directly; SaveConfig opens it again by path
                    // with write access.
                    Registry.CurrentUser.CreateSubKey("SOFTWARE\\Renbera PDF Signer Icon");
                    this.SaveConfig();

                }
                else
                {
                    // Each check below writes a default only when that value name is absent, so
                    // existing user settings are never overwritten and settings added later still
                    // get a value in older installs. The fields themselves are not updated in this
                    // branch; LoadConfig reads the values afterwards.
                    if (rk.GetValue("Configured") == null)
                    {
                        // Defaults are written as strings, the same form SaveConfig uses, so
                        // Boolean.Parse and Int32.Parse in LoadConfig accept them.
                        rk.SetValue("Configured", "False");
                    }
                    if (rk.GetValue("RegKey") == null)
                    {
                        rk.SetValue("RegKey", "");
                    }
                    if (rk.GetValue("Reason") == null)
                    {
                        rk.SetValue("Reason", "");
                    }
                    if (rk.GetValue("Contact") == null)
                    {
                        rk.SetValue("Contact", "");
                    }
                    if (rk.GetValue("Location") == null)
                    {
                        rk.SetValue("Location", "");
                    }
                    if (rk.GetValue("CertificateID") == null)
                    {
                        rk.SetValue("CertificateID", "0");
                    }
                    if (rk.GetValue("CreateBackup") == null)
                    {
                        rk.SetValue("CreateBackup", "True");
                    }
                    if (rk.GetValue("VisibleSign") == null)
                    {
                        rk.SetValue("VisibleSign", "False");
                    }
                    if (rk.GetValue("SignFirstPage") == null)
                    {
                        rk.SetValue("SignFirstPage", "True");
                    }
                    if (rk.GetValue("SignType") == null)
                    {
                        rk.SetValue("SignType", "0");
                    }
                    if (rk.GetValue("Signposition") == null)
                    {
                        rk.SetValue("Signposition", "0");
                    }
                    if (rk.GetValue("SignposX") == null)
                    {
                        rk.SetValue("SignposX", "0");
                    }
                    if (rk.GetValue("SignposY") == null)
                    {
                        rk.SetValue("SignposY", "0");
                    }
                    if (rk.GetValue("SignBackground") == null)
                    {
                        rk.SetValue("SignBackground", "False");
                    }
                    if (rk.GetValue("SignImgPath") == null)
                    {
                        rk.SetValue("SignImgPath", "");
                    }
                    if (rk.GetValue("SignImgHeight") == null)
                    {
                        rk.SetValue("SignImgHeight", "0");
                    }
                    if (rk.GetValue("SignImgWidth") == null)
                    {
                        rk.SetValue("SignImgWidth", "0");
                    }
                    if (rk.GetValue("TSA") == null)
                    {
                        rk.SetValue("TSA", "False");
                    }
                    if (rk.GetValue("TSAtype") == null)
                    {
                        rk.SetValue("TSAtype", "0");
                    }
                    if (rk.GetValue("TSAurl") == null)
                    {
                        rk.SetValue("TSAurl", TSAurlTestovaci);
                    }
                    if (rk.GetValue("TSAusername") == null)
                    {
                        rk.SetValue("TSAusername", TSAuserTestovaci);
                    }
                    if (rk.GetValue("TSApassword") == null)
                    {
                        rk.SetValue("TSApassword", TSApasswordTestovaci);
                    }
                    if (rk.GetValue("Encrypt") == null)
                    {
                        rk.SetValue("Encrypt", "False");
                    }
                    if (rk.GetValue("EncryptOwnerPass") == null)
                    {
                        rk.SetValue("EncryptOwnerPass", "");
                    }
                    if (rk.GetValue("EncryptUserPass") == null)
                    {
                        rk.SetValue("EncryptUserPass", "");
                    }
                }


            }
            catch (Exception ex)
            {
                // Any failure, such as missing rights to the key, is only shown to the user;
                // LoadConfig then goes on and may fail on the values that were not created.
                MessageBox.Show("TestConfig chyba: " + ex.Message);
            }
            finally
            {
                if (rk != null) rk.Close();
            }
        }

        // uloží konfiguraci programu
        public void SaveConfig()
        {
            RegistryKey rk = null;
            try
            {
                // If the key does not exist, OpenSubKey returns null and the first SetValue
                // throws, which lands in the catch below and writes nothing.
                rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Renbera PDF Signer Icon", true);
                // Every value is written as a string (REG_SZ), whatever its field type, which is
                // why LoadConfig parses text back into bools and ints.
                rk.SetValue("Configured", this.configured.ToString());
                // A null string field here makes SetValue throw, and a null in a field followed by
                // .ToString() below throws as well; either way the values after it are not
                // written.
                rk.SetValue("RegKey", this.regkey);
                rk.SetValue("Reason", this.reason);
                rk.SetValue("Contact", this.contact);
                rk.SetValue("Location", this.location);
                rk.SetValue("CertificateID", this.certID.ToString());
                rk.SetValue("CreateBackup", this.createbackup.ToString());
                rk.SetValue("VisibleSign", this.visiblesign.ToString());
                rk.SetValue("SignFirstPage", this.signfirstpage.ToString());
                rk.SetValue("SignType", this.signtype.ToString());
                rk.SetValue("Signposition", this.signposition.ToString());
                rk.SetValue("SignposX", this.signposX.ToString());
                rk.SetValue("SignposY", this.signposY.ToString());
                rk.SetValue("SignBackground", this.signBackground.ToString());
                rk.SetValue("SignImgPath", this.signImgPath);
                rk.SetValue("SignImgHeight", this.signImgHeight.ToString());
                rk.SetValue("SignImgWidth", this.signImgWidth.ToString());
                rk.SetValue("TSA", this.TSA.ToString());
                rk.SetValue("TSAtype", this.TSAtype.ToString());
                rk.SetValue("TSAurl", this.TSAurl.ToString());
                rk.SetValue("TSAusername", this.TSAusername.ToString());
                rk.SetValue("TSApassword", this.TSApassword.ToString());
                rk.SetValue("Encrypt", this.Encrypt.ToString());
                rk.SetValue("EncryptOwnerPass", this.EncryptOwnerPass.ToString());
                rk.SetValue("EncryptUserPass", this.EncryptUserPass.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("SaveConfig chyba: " + ex.Message);
            }
            finally
            {
                if (rk != null) rk.Close();
            }


        }

        // vytvoří zástupce na ploše
        private void appShortcutToDesktop_APPREFF_MS_nepouziva_se(String linkName)
        {
            try
            {
                // Builds the path of a ClickOnce .appref-ms file inside the user's Start Menu
                // Programs folder.
                string startMenu = System.Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu);
                string appRefMsFile = startMenu + "\\Programs\\Renbera\\PDF Signer.appref-ms";

                FileInfo fi = new FileInfo(appRefMsFile);
                // When that file is absent nothing happens; when it exists it is copied to the
                // desktop under the same name, and the true argument overwrites an earlier copy.
                if (fi.Exists)
                {
                    string ploska = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                    String CurrFile = ploska + "\\" + fi.Name;
                    fi.CopyTo(CurrFile, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nepodařilo se vytvořit zástupce na ploše. Error: " + ex.Message);

            }

        }

        // vytvoří zástupce na ploše
        private void appShortcutToDesktop(String linkName)
        {
            try
            {
                // If a link with this name is already on the desktop, Link.Update is first called
                // with an empty target and false, then called again with the current executable
                // path and true, so the shortcut ends up pointing at wherever the assembly now
                // runs from.
                if (Link.Exists(System.Environment.SpecialFolder.Desktop, linkName))
                {
                    Link.Update(System.Environment.SpecialFolder.Desktop, "", linkName, false);
                }
                // Assembly.Location gives the path of the running assembly, so under ClickOnce the
                // link follows the current deployment folder.
                string exeFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
                Link.Update(System.Environment.SpecialFolder.Desktop, exeFile, linkName, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nepodařilo se vytvořit zástupce na ploše. Error: " + ex.Message);

            }

        }

        /// <summary>
        /// Adds the same "Elektronicky podepsat" verb to two registry classes so it appears for PDF
        /// files under either registration. Unlike the other methods, failures go to Errorlog.Log
        /// instead of a message box.
        /// </summary>
        public void addRightClickMenu()
        {
            try
            {
                // The command quotes the executable path and the "%L" placeholder, which the shell
                // replaces with the clicked file's full long path. For example, it becomes
                // "C:\app\signer.exe" "C:\docs\a b.pdf", so paths that contain spaces reach the
                // program as one argument.
                string Text = string.Format("\"{0}\" \"%L\"", System.Windows.Forms.Application.ExecutablePath);
                // If this first call throws, the .pdf registration below is skipped, because both
                // run in the same try.
                Register("AcroExch.Document.7", "Elektronicky podepsat", "Elektronicky podepsat", Text);
                Register(".pdf", "Elektronicky podepsat", "Elektronicky podepsat", Text);
            }
            catch (Exception ex)
            {
                Errorlog.Log("Nepodařilo se nastavit podepisování pravým kliknutím myši na soubor. Error: " + ex.Message);

            }

        }

        // samostatná funkce volaná z addRightClickMenu
        public static void Register(string fileType, string shellKeyName, string menuText, string menuCommand)
        {
            //under HKCR\{fileType}\shell, create the key {shellKeyName}
            string keyPath = string.Format(@"{0}\shell\{1}", fileType, shellKeyName);
            // Creates or opens HKCR\{fileType}\shell\{shellKeyName}. With ".pdf" and "Elektronicky
            // podepsat" this is ".pdf\shell\Elektronicky podepsat", and its default value (name
            // null) is the text shown in the menu. Nothing is caught here, so registry errors
            // propagate to the caller.
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(keyPath))
            {
                //Sets the menu item text
                key.SetValue(null, menuText);
            }
            //Create a new subkey under {shellKeyName}, called 'command'
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(string.Format(@"{0}\command", keyPath)))
            {
                //sets the command that will be executed
                key.SetValue(null, menuCommand);
            }
        }

        /// <summary>
        /// Removes only the verb key that Register created, including its command subkey; the
        /// fileType key itself stays.
        /// </summary>
        public static void Unregister(string fileType, string shellKeyName)
        {
            string keyPath = string.Format(@"{0}\shell\{1}", fileType, shellKeyName);
            // DeleteSubKeyTree with a single argument throws if the key does not exist, so calling
            // Unregister twice, or before Register, raises an exception to the caller.
            Registry.ClassesRoot.DeleteSubKeyTree(keyPath);
        }



        // aktualizuje se, pokud je to potřeba
        public void InstallUpdateSyncWithInfo()
        {
            // When the application was not deployed through ClickOnce, the method does nothing and
            // shows no message.
            UpdateCheckInfo info = null;

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;

                try
                {
                    // Each of the catches below shows a message and returns, so info is never used
                    // while null after a failed check.
                    info = ad.CheckForDetailedUpdate();

                }
                catch (DeploymentDownloadException dde)
                {
                    MessageBox.Show("Nelze provést stažení aktualizací. \n\nProsím zkontrolujte připojení k Internetu. Error: " + dde.Message);
                    return;
                }
                catch (InvalidDeploymentException ide)
                {
                    MessageBox.Show("Nelze vyhledat nové aktualizace. Došlo k chybě v " + "ClickOnce systému. Error: " + ide.Message);
                    return;
                }
                catch (InvalidOperationException ioe)
                {
                    MessageBox.Show("Aplikaci nelze aktualizovat. Došlo k chybě v ClickOnce systému. Error: " + ioe.Message);
                    return;
                }

                catch (Exception ex)
                {
                    MessageBox.Show("Aplikaci nelze aktualizovat. Došlo k chybě X. Error: " + ex.Message);
                    return;
                }

                // An optional update asks with OK/Cancel, and anything but OK skips it. A required
                // update only informs the user with the minimum required version, and doUpdate
                // stays true, so the user cannot decline.
                if (info.UpdateAvailable)
                {
                    Boolean doUpdate = true;

                    if (!info.IsUpdateRequired)
                    {
                        DialogResult dr = MessageBox.Show("K dispozici je nová verze aplikace." + " Chcete nyní aplikace aktualizovat?", "Aktualizace k dispozici", MessageBoxButtons.OKCancel);
                        if (DialogResult.OK != dr)
                        {
                            doUpdate = false;
                        }
                    }
                    else
                    {
                        // Display a message that the app MUST reboot. Display the minimum required version.
                        MessageBox.Show("Aplikace zjistila povinnou aktualizaci na verzi " + info.MinimumRequiredVersion.ToString() + ". Aplikace bude aktualizována " + "a následně restartována.", "Aktualizace k dispozici", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    if (doUpdate)
                    {
                        try
                        {
                            // Update downloads and installs the new version synchronously, and
                            // Application.Restart then relaunches the application on it. Only
                            // DeploymentDownloadException is caught here, so other exceptions from
                            // Update propagate to the caller.
                            ad.Update();
                            MessageBox.Show("Aplikace byla aktualizována. Proběhne restart aplikace.");
                            Application.Restart();
                        }
                        catch (DeploymentDownloadException dde)
                        {
                            MessageBox.Show("Nelze nainstalovat novou verzi aplikace. \n\n" + "Prosím, zkontrolujte Vaše připojení k Internetu. Error: " + dde);
                        }
                    }
                }
                else
                {
                    // This message appears on every call when no update is found, so calling the
                    // method silently at startup would still show it.
                    MessageBox.Show("Používáte nejnovější verzi aplikace.");
                }
            }

        }
    }
}
