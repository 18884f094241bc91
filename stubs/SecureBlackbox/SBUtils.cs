// Replacement for the parts of SecureBlackbox that PDFSigner uses, written from its calls; the
// PDF work goes to iTextSharp.LGPLv2.Core and the cryptography to BouncyCastle. Not a licensed
// product: it checks no licence key.
using System.Collections.Generic;

namespace SBUtils
{
    public static class __Global
    {
        private static string licenseKey;

        public static void SetLicenseKey(string Key)
        {
            licenseKey = Key;
        }
    }

    public class TElStringList : List<string>
    {
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}

namespace SBConstants
{
    /// <summary>
    /// Digest algorithms are given by their object identifiers; the cipher by iText's number.
    /// </summary>
    public static class Unit
    {
        public const string SB_ALGORITHM_DGST_SHA1 = "1.3.14.3.2.26";
        public const string SB_ALGORITHM_DGST_SHA256 = "2.16.840.1.101.3.4.2.1";
        public const int SB_ALGORITHM_CNT_AES128 = iTextSharp.text.pdf.PdfWriter.ENCRYPTION_AES_128;
    }
}
