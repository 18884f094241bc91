using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDF_Signer_Icon.Tests
{
    /// <summary>
    /// A home, registry and certificate store of the tests' own, with one signing certificate
    /// imported by certmgr as a user would.
    /// </summary>
    public class TestEnvironment
    {
        /// <summary>
        /// A new GUID per run keeps the folders of separate runs apart.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "pdfsigner-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string CertificateFile;

        /// <summary>
        /// Tests share this registry, store and home, which is why test parallelization is disabled
        /// for the assembly.
        /// </summary>
        static TestEnvironment()
        {
            // These must be set before the first registry or certificate access in the process.
            Environment.SetEnvironmentVariable("HOME", Path.Combine(Root, "home"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Directory.CreateDirectory(Path.Combine(Root, "home"));
            AsymmetricCipherKeyPair pair;
            // The issuer is null, so the certificate is self-issued. It expires a year from now,
            // which ProgramTests reads as "36" days.
            X509Certificate certificate = MakeCertificate("CN=Jan Novák, OU=Účetní, O=Firma s.r.o., C=CZ", null, KeyUsage.DigitalSignature, DateTime.UtcNow.AddYears(1), out pair);
            Pkcs12Store store = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build();
            store.SetKeyEntry("signer", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(certificate) });
            string pfx = Path.Combine(Root, "signer.pfx");
            using (FileStream file = File.Create(pfx))
            {
                store.Save(file, "heslo".ToCharArray(), new SecureRandom());
            }
            // Imports the key and certificate into the personal store "My" with the PKCS#12
            // password.
            Run("certmgr", "-add -c -p heslo My \"" + pfx + "\"");
            // Single fails if the store holds anything else. Tests move this file away to simulate
            // a missing certificate.
            CertificateFile = Directory.GetFiles(Path.Combine(Root, "config", ".mono", "certs", "My")).Single();
            // The program looks beside the running executable, which is the test host here.
            foreach (string name in new[] { "Fonts", "image_to_j2k.exe" })
            {
                // Application.StartupPath is the test host's folder, not the build output. Links
                // are made only when missing, so repeated runs do not fail.
                string target = Path.Combine(Application.StartupPath, name);
                if (!File.Exists(target) && !Directory.Exists(target))
                    Run("ln", "-s \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name) + "\" \"" + target + "\"");
            }
        }

        public static X509Certificate MakeCertificate(string subject, string issuer, int keyUsage, DateTime notAfter, out AsymmetricCipherKeyPair pair)
        {
            RsaKeyPairGenerator keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            pair = keys.GenerateKeyPair();
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger("1A02FF0405", 16));
            generator.SetSubjectDN(new X509Name(subject));
            // The certificate is always signed with its own key, so a non-null issuer is only a
            // name.
            generator.SetIssuerDN(new X509Name(issuer ?? subject));
            // The certificate is valid for two years before notAfter, so a notAfter in the past
            // still gives a well-formed, already expired certificate.
            generator.SetNotBefore(notAfter.AddYears(-2));
            generator.SetNotAfter(notAfter);
            generator.SetPublicKey(pair.Public);
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(keyUsage));
            return generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private));
        }

        public static System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate(string subject, string issuer, int keyUsage, DateTime notAfter)
        {
            AsymmetricCipherKeyPair pair;
            return new System.Security.Cryptography.X509Certificates.X509Certificate2(MakeCertificate(subject, issuer, keyUsage, notAfter, out pair).GetEncoded());
        }

        public static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                // Returns stdout followed by stderr. The exit code is not checked; callers inspect
                // the text.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A PDF of the given pages, with Czech text, written by iText.</summary>
        public static string MakePdf(string folder, string name, int pages)
        {
            string path = Path.Combine(folder, name);
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, file);
                document.Open();
                for (int page = 0; page < pages; page++)
                {
                    document.NewPage();
                    document.Add(new iTextSharp.text.Paragraph("Strana " + (page + 1)));
                }
                document.Close();
            }
            return path;
        }

        public static string Pdfsig(string path, string password = null)
        {
            return Run("pdfsig", (password == null ? "" : "-upw " + password + " ") + "\"" + path + "\"");
        }

        public static int ValidSignatures(string path, string password = null)
        {
            string output = Pdfsig(path, password);
            // Counts valid-signature lines, so a file pdfsig cannot open counts as 0.
            return output.Split('\n').Count(line => line.Contains("Signature Validation: Signature is Valid."));
        }

        public static object Call(object target, string method, params object[] arguments)
        {
            // Lookup is by name only; an overloaded name throws AmbiguousMatchException.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, arguments);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>The settings as the program loads them; an error box fails the test.</summary>
        public static Configuration Settings()
        {
            Configuration conf = null;
            // Configuration reports problems in a message box, and any message fails the test.
            Assert.Empty(Dialogs.Answer(() => conf = new Configuration()));
            return conf;
        }
    }

    /// <summary>
    /// Answers the modal windows that the program opens while action runs: message boxes are
    /// closed and their texts returned, a file dialog picks FileName (or is cancelled), and any
    /// other window goes to answer.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Answer(Action action, string fileName = null, Action<Form> answer = null)
        {
            List<string> messages = new List<string>();
            Dictionary<Form, int> ticks = new Dictionary<Form, int>();
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            // A Windows Forms timer ticks only while a message loop runs, so answers happen inside
            // the modal loops that action opens.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !form.Visible) continue;
                    int seen;
                    // A window not seen before starts at 0, so its first tick counts 1.
                    ticks.TryGetValue(form, out seen);
                    ticks[form] = ++seen;
                    // a window still open long after its answer is closed
                    if (seen == 25) form.BeginInvoke((Action)form.Close);
                    // Everything below runs once per window, on its first tick.
                    if (seen != 1) continue;
                    // These are private fields of the runtime's message box and file dialog forms.
                    // If they are absent, the window counts as neither.
                    FieldInfo text = form.GetType().GetField("msgbox_text", hidden);
                    FieldInfo owner = form.GetType().GetField("owner", hidden);
                    FileDialog dialog = owner == null ? null : owner.GetValue(form) as FileDialog;
                    if (text != null) messages.Add((string)text.GetValue(form));
                    // BeginInvoke runs the answer on the form's thread after this tick returns.
                    form.BeginInvoke((Action)delegate
                    {
                        if (dialog != null && fileName != null)
                        {
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", hidden).GetValue(dialog)).Text = fileName;
                            // Triggers the open/save button handler so the typed name is accepted
                            // as a user would. With no fileName, the dialog is closed, i.e.
                            // cancelled.
                            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", hidden).Invoke(dialog, new object[] { null, EventArgs.Empty });
                        }
                        else if (text == null && dialog == null && answer != null) answer(form);
                        else form.Close();
                    });
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopping in finally keeps a throwing action from leaving a timer that answers
                // the next test's windows.
                timer.Stop();
                timer.Dispose();
            }
            return messages;
        }
    }
}
