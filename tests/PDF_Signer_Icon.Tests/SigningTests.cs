using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using SBPDF;
using Xunit;
using static PDF_Signer_Icon.Tests.TestEnvironment;

namespace PDF_Signer_Icon.Tests
{
    /// <summary>
    /// Each test signs fresh PDFs in its own folder and checks them with pdfsig, so the results do
    /// not depend on the program's own reader.
    /// </summary>
    public class SigningTests
    {
        static SigningTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TestEnvironment).TypeHandle);
        }

        static PDFSigner Signer(bool visible = false, bool firstPage = true, int x = 70, int y = 900, bool backup = false, int signType = 0,
            bool encrypt = false, string image = "", bool tsa = false, string url = "", string user = "", string password = "")
        {
            // An empty image path turns the background off. The last argument is the user password
            // the encrypted-output test opens with.
            return new PDFSigner(0, "Schválení", "Praha", "Jan Novák", visible, firstPage, x, y, image != "", image, 100, 200,
                backup, tsa, url, user, password, signType, encrypt, "VLASTNIKHES", "tajne");
        }

        /// <summary>Signs with the signer, answering its message boxes; returns the messages.</summary>
        static List<string> Sign(PDFSigner signer, string path, out bool signed)
        {
            bool result = false;
            // SignPDF runs inside Answer, so its message boxes are closed and recorded instead of
            // blocking.
            List<string> messages = Dialogs.Answer(() => result = signer.SignPDF(path));
            signed = result;
            return messages;
        }

        static float[] Stamp(string path, int signature)
        {
            PdfReader reader = new PdfReader(path);
            string name = reader.AcroFields.GetSignatureNames()[signature];
            // Returns page, llx, lly, urx, ury for the signature's widget.
            return reader.AcroFields.GetFieldPositions(name);
        }

        [Fact]
        public void SignsAFileInPlace()
        {
            string folder = NewFolder();
            string pdf = MakePdf(folder, "smlouva.pdf", 1);
            bool signed;
            Assert.Empty(Sign(Signer(visible: true), pdf, out signed));
            Assert.True(signed);
            Assert.Equal(1, ValidSignatures(pdf));
            // signType 0 gives the adbe.pkcs7.sha1 subfilter; signType 1 gives
            // ETSI.CAdES.detached.
            Assert.Contains("adbe.pkcs7.sha1", Pdfsig(pdf));
            // Without a backup, signing in place leaves no other file in the folder.
            Assert.Equal(new[] { pdf }, Directory.GetFiles(folder));
        }

        [Fact]
        public void SignsEveryPdfInAFolder()
        {
            string folder = NewFolder();
            for (int i = 1; i <= 3; i++) MakePdf(folder, "doklad" + i + ".pdf", i);
            Configuration conf = Settings();
            conf.TSA = false;
            conf.signBackground = false;
            Form form = new Form();
            ProgressBar progress = new ProgressBar { Parent = form };
            bool signed = false;
            Dialogs.Answer(() => signed = PDFDirectorySigner.SignDirectory(new DirectoryInfo(folder), progress, new TextBox(), true, conf, 70, 50, false, "", ""));
            Assert.True(signed);
            foreach (string pdf in Directory.GetFiles(folder, "*.pdf"))
            {
                Assert.Equal(1, ValidSignatures(pdf));
                Assert.True(File.Exists(pdf + ".bak"));
            }
            // Still three PDFs afterwards: each file is signed in place, not copied.
            Assert.Equal(3, Directory.GetFiles(folder, "*.pdf").Length);
        }

        [Fact]
        public void BackupsAreNumberedAndEarlierSignaturesStayValid()
        {
            string pdf = MakePdf(NewFolder(), "faktura.pdf", 1);
            byte[] original = File.ReadAllBytes(pdf);
            bool signed;
            Sign(Signer(backup: true), pdf, out signed);
            byte[] once = File.ReadAllBytes(pdf);
            Sign(Signer(backup: true, signType: 1), pdf, out signed);
            // The first backup is .bak and the next is .bak1, so an existing backup is never
            // overwritten.
            Assert.Equal(original, File.ReadAllBytes(pdf + ".bak"));
            Assert.Equal(once, File.ReadAllBytes(pdf + ".bak1"));
            // The second signature is appended incrementally, so the first one stays valid.
            Assert.Equal(2, ValidSignatures(pdf));
            Assert.Contains("ETSI.CAdES.detached", Pdfsig(pdf));
        }

        /// <summary>
        /// With firstPage false the stamp goes on the last page, 3. Stamps are 170 × 60 with their
        /// left edge at 42. A second stamp moves 65 (60 height plus 5) off the first: down from 758
        /// to 693, or up from 42 to 107.
        /// </summary>
        [Theory]
        [InlineData(false, 900, 3, 758, 693)]
        [InlineData(true, 50, 1, 42, 107)]
        public void StampIsPlacedAndMovedOffAnEarlierOne(bool firstPage, int y, int page, int firstY, int secondY)
        {
            string pdf = MakePdf(NewFolder(), "tri.pdf", 3);
            PDFSigner signer = Signer(visible: true, firstPage: firstPage, y: y);
            bool signed;
            Sign(signer, pdf, out signed);
            Sign(signer, pdf, out signed);
            float[] first = Stamp(pdf, 0), second = Stamp(pdf, 1);
            Assert.Equal(new float[] { page, 42, firstY, 42 + 170, firstY + 60 }, first);
            Assert.Equal(new float[] { page, 42, secondY, 42 + 170, secondY + 60 }, second);
            Assert.Equal(2, ValidSignatures(pdf));
        }

        [Fact]
        public void EncryptedOutputNeedsThePasswordAndAllowsNothing()
        {
            string pdf = MakePdf(NewFolder(), "tajne.pdf", 1);
            bool signed;
            Sign(Signer(encrypt: true, visible: true), pdf, out signed);
            // qpdf shows the encryption only when given the user password.
            string encryption = Run("qpdf", "--show-encryption --password=tajne \"" + pdf + "\"");
            Assert.Contains("R = 4", encryption);
            Assert.Contains("AESv2", encryption);
            // R = 4 with AESv2 is 128-bit AES. No ": allowed" line means every permission is off.
            Assert.DoesNotContain(": allowed", encryption);
            Assert.Equal(1, ValidSignatures(pdf, "tajne"));
        }

        [Fact]
        public void EncryptedInputIsRefusedAndKept()
        {
            string pdf = MakePdf(NewFolder(), "zamceny.pdf", 1);
            PdfReader reader = new PdfReader(File.ReadAllBytes(pdf));
            using (MemoryStream locked = new MemoryStream())
            {
                PdfStamper stamper = new PdfStamper(reader, locked);
                // Permissions 0 plus a user password make the input unreadable without that
                // password.
                stamper.SetEncryption(PdfWriter.ENCRYPTION_AES_128, "uzivatel", "vlastnik", 0);
                stamper.Close();
                File.WriteAllBytes(pdf, locked.ToArray());
            }
            byte[] original = File.ReadAllBytes(pdf);
            // Counting temp files proves that the refused attempt removes its temporary copy.
            int tempFiles = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Length;
            PDFSigner signer = Signer(backup: true);
            bool signed;
            List<string> messages = Sign(signer, pdf, out signed);
            Assert.False(signed);
            Assert.Equal(new[] { "Dokument je zašifrován a nemůže být podepsán." }, messages);
            // The backup is taken before the refusal and matches the locked input byte for byte.
            Assert.Equal(original, File.ReadAllBytes(pdf + ".bak"));
            Assert.Equal(tempFiles, Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Length);
            // the same signer goes on with the next file
            string next = MakePdf(NewFolder(), "dalsi.pdf", 1);
            // A refusal must leave the same signer able to sign the next file.
            Assert.Empty(Sign(signer, next, out signed));
            Assert.Equal(1, ValidSignatures(next));
        }

        [Fact]
        public void StampShowsTheSignatureImage()
        {
            string folder = NewFolder();
            string bmp = Path.Combine(folder, "obrazek.bmp"), jp2 = Path.Combine(folder, "obrazek.JP2");
            new System.Drawing.Bitmap(200, 100).Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
            Run("opj_compress", "-i \"" + bmp + "\" -o \"" + jp2 + "\" -cinema2K 24");
            string pdf = MakePdf(folder, "obrazek.pdf", 1);
            bool signed;
            Sign(Signer(visible: true, image: jp2), pdf, out signed);
            Assert.Equal(1, ValidSignatures(pdf));
            // The image stream keeps its JPEG 2000 encoding, shown by the JPXDecode filter.
            Assert.Contains("/JPXDecode", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf)));
        }

        [Fact]
        public void UfmMetricsGoIntoTheEmbeddedFont()
        {
            TElPDFSignatureWidgetProps widget = new TElPDFSignatureWidgetProps();
            // Metrics come from the font's UFM file in the linked Fonts folder, while FontFile2
            // holds the TrueType file itself.
            Call(Signer(), "AddTrueTypeFont", "FreeSerif", widget);
            TElPDFCompositeFont font = Get<List<TElPDFFont>>(widget, "fonts").OfType<TElPDFCompositeFont>().Single();
            TElPDFCIDFont cid = font.DescendantFonts;
            TElPDFCIDFontDescriptor descriptor = cid.FontDescriptor;
            Assert.Equal("FreeSerif", font.BaseFont);
            Assert.Equal("Identity-H", font.Encoding);
            Assert.Equal(670, cid.W[268]);
            // CIDToGIDMap holds two big-endian bytes per CID, so CID 268 sits at offset 536 and
            // maps to glyph 207 (0x00 0xCF).
            Assert.Equal(new byte[] { 0, 207 }, cid.CIDToGIDMapData.Skip(268 * 2).Take(2));
            // A CID without a width entry falls back to MissingWidth, 600.
            Assert.False(cid.W.ContainsKey(0x180));
            Assert.Equal(600, descriptor.MissingWidth);
            // 32 is the PDF Nonsymbolic flag.
            Assert.Equal(32, descriptor.Flags);
            Assert.Equal(87, descriptor.StemV);
            Assert.Equal(10, descriptor.XHeight);
            Assert.Equal(new[] { 900, -200, 662, -879, 936 }, new[] { descriptor.Ascent, descriptor.Descent, descriptor.CapHeight, descriptor.FontBBoxX1, descriptor.FontBBoxY2 });
            Assert.Equal(File.ReadAllBytes("/usr/share/fonts/truetype/freefont/FreeSerif.ttf"), descriptor.FontFile2);
        }

        static Process StartTsa(out string url)
        {
            // Binding port 0 obtains a free port number. The listener is released so the server
            // can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string server = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TsaServer.exe");
            Process tsa = Process.Start(new ProcessStartInfo("mono", "\"" + server + "\" " + port + " razitko heslo123")
                { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = NewFolder() });
            // The server's first output line means it is listening. tsa.cer is written to its
            // working directory.
            tsa.StandardOutput.ReadLine();
            url = "http://127.0.0.1:" + port + "/";
            return tsa;
        }

        [Fact]
        public void TimeStampFromTheAuthorityIsInTheSignature()
        {
            string url;
            using (Process tsa = StartTsa(out url))
            {
                try
                {
                    string pdf = MakePdf(NewFolder(), "razitko.pdf", 1);
                    bool signed;
                    Assert.Empty(Sign(Signer(tsa: true, url: url, user: "razitko", password: "heslo123"), pdf, out signed));
                    Assert.Equal(1, ValidSignatures(pdf));
                    PdfReader reader = new PdfReader(pdf);
                    PdfDictionary dictionary = reader.AcroFields.GetSignatureDictionary(reader.AcroFields.GetSignatureNames()[0]);
                    // Contents holds the CMS SignedData. The timestamp is an unsigned attribute of
                    // its single signer.
                    CmsSignedData cms = new CmsSignedData(dictionary.GetAsString(PdfName.Contents).GetOriginalBytes());
                    SignerInformation signer = cms.GetSignerInfos().GetSigners().Single();
                    TimeStampToken token = new TimeStampToken(new CmsSignedData(
                        signer.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken].AttrValues[0].GetEncoded()));
                    token.Validate(new Org.BouncyCastle.X509.X509Certificate(File.ReadAllBytes(Path.Combine(tsa.StartInfo.WorkingDirectory, "tsa.cer"))));
                    // The token must stamp this signature: its imprint is the SHA-1 of the
                    // signature bytes.
                    Assert.Equal(DigestUtilities.CalculateDigest("SHA-1", signer.GetSignature()), token.TimeStampInfo.GetMessageImprintDigest());
                }
                finally
                {
                    // Kill runs in finally so a failing assertion does not leave the server
                    // running.
                    tsa.Kill();
                }
            }
        }

        [Fact]
        public void WrongTimeStampCredentialsLeaveNoSignedFile()
        {
            string url;
            using (Process tsa = StartTsa(out url))
            {
                try
                {
                    string pdf = MakePdf(NewFolder(), "odmitnuto.pdf", 1);
                    bool signed;
                    List<string> messages = Sign(Signer(backup: true, tsa: true, url: url, user: "razitko", password: "spatne"), pdf, out signed);
                    Assert.False(signed);
                    Assert.StartsWith("Při pokusu o podepsání došlo k chybě SPDF-3", messages.Single());
                    // A refused timestamp leaves only the backup. The original path is gone, and
                    // signed is false.
                    Assert.False(File.Exists(pdf));
                    Assert.True(File.Exists(pdf + ".bak"));
                }
                finally
                {
                    tsa.Kill();
                }
            }
        }
    }
}
