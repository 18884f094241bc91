// Replacement for SecureBlackbox's PDF security handlers: the signature's CMS is made with
// BouncyCastle, the encryption is iText's.
using System;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using SBCustomCertStorage;
using SBHTTPTSPClient;
using SBPDF;
using SBPDFSecurity;
using SBX509;
using CmsAttribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using CmsAttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;

namespace SBPDFSecurity
{
    public static class __Global
    {
        public static void Initialize() { }
    }

    public enum TSBPDFPublicKeySignatureType { pstPKCS7SHA1 }

    public class TElPDFPublicKeyRevocationInfo : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>
    /// Signs with the first certificate in CertStorage and its private key from the store.
    /// </summary>
    public class TElPDFPublicKeySecurityHandler : TElPDFSecurityHandler
    {
        public TElCustomCertStorage CertStorage;
        public TSBPDFPublicKeySignatureType SignatureType;
        public string CustomName;
        public string HashAlgorithm;
        public TElHTTPTSPClient TSPClient;

        internal virtual PdfName SubFilter
        {
            get { return PdfName.AdbePkcs7Sha1; }
        }

        /// <summary>
        /// adbe.pkcs7.sha1 signs the digest of the data, encapsulated; it is taken with the
        /// signer's HashAlgorithm, as pdfsig checks it.
        /// </summary>
        internal virtual CmsSignedData Generate(CmsSignedDataGenerator generator, byte[] data)
        {
            return generator.Generate(new CmsProcessableByteArray(DigestUtilities.CalculateDigest(HashAlgorithm, data)), true);
        }

        internal virtual CmsAttributeTable SignedAttributes(Org.BouncyCastle.X509.X509Certificate certificate)
        {
            return new CmsAttributeTable(new Asn1EncodableVector());
        }

        internal byte[] Sign(byte[] data)
        {
            TElX509Certificate signer = CertStorage.get_Certificates(0);
            Org.BouncyCastle.X509.X509Certificate certificate = signer.BouncyCertificate;
            CmsSignedDataGenerator generator = new CmsSignedDataGenerator();
            generator.AddSigner(DotNetUtilities.GetRsaKeyPair(signer.Certificate.GetRSAPrivateKey()).Private, certificate,
                HashAlgorithm, new DefaultSignedAttributeTableGenerator(SignedAttributes(certificate)), null);
            generator.AddCertificate(certificate);
            CmsSignedData signed = Generate(generator, data);
            if (TSPClient != null)
            {
                signed = TSPClient.Timestamp(signed);
            }
            return signed.GetEncoded(Asn1Encodable.Der);
        }
    }

    public class TElPDFPermissions
    {
        internal int Flags = PdfWriter.AllowPrinting | PdfWriter.AllowModifyContents | PdfWriter.AllowCopy | PdfWriter.AllowModifyAnnotations
            | PdfWriter.AllowFillIn | PdfWriter.AllowScreenReaders | PdfWriter.AllowAssembly | PdfWriter.AllowDegradedPrinting;

        public void DisableAll()
        {
            Flags = 0;
        }
    }

    public class TElPDFPasswordSecurityHandler : TElPDFSecurityHandler
    {
        public string OwnerPassword;
        public string UserPassword;
        public int StreamEncryptionAlgorithm;
        public int StreamEncryptionKeyBits;
        public int StringEncryptionAlgorithm;
        public int StringEncryptionKeyBits;
        public bool EncryptMetadata;
        public TElPDFPermissions Permissions = new TElPDFPermissions();

        internal void Encrypt(PdfStamper stamper)
        {
            int type = StreamEncryptionAlgorithm | (EncryptMetadata ? 0 : PdfWriter.DO_NOT_ENCRYPT_METADATA);
            stamper.SetEncryption(type, UserPassword, OwnerPassword, Permissions.Flags);
        }
    }
}

namespace SBPAdES
{
    public static class __Global
    {
        public static void Initialize() { }
    }

    public enum TSBPAdESSignatureType { pastBasic, pastEnhanced }

    /// <summary>
    /// Detached CMS with the signing-certificate-v2 attribute; pastEnhanced is ETSI.CAdES.detached.
    /// </summary>
    public class TElPDFAdvancedPublicKeySecurityHandler : TElPDFPublicKeySecurityHandler
    {
        public TSBPAdESSignatureType PAdESSignatureType;
        public bool AutoCollectRevocationInfo;
        public bool IgnoreChainValidationErrors;

        internal override PdfName SubFilter
        {
            get { return PAdESSignatureType == TSBPAdESSignatureType.pastEnhanced ? PdfName.EtsiCadesDetached : PdfName.AdbePkcs7Detached; }
        }

        internal override CmsSignedData Generate(CmsSignedDataGenerator generator, byte[] data)
        {
            return generator.Generate(new CmsProcessableByteArray(data), false);
        }

        internal override CmsAttributeTable SignedAttributes(Org.BouncyCastle.X509.X509Certificate certificate)
        {
            SigningCertificateV2 signingCertificate = new SigningCertificateV2(new EssCertIDv2(DigestUtilities.CalculateDigest("SHA-256", certificate.GetEncoded())));
            return new CmsAttributeTable(new Asn1EncodableVector(new CmsAttribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(signingCertificate))));
        }
    }
}
