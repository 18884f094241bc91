// Replacement for SecureBlackbox's certificate classes, over the system store and BouncyCastle.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Security;
using SBUtils;
using SBX509;

namespace SBX509
{
    public class TElX509Certificate
    {
        internal X509Certificate2 Certificate;

        public TElX509Certificate() { }

        internal TElX509Certificate(X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        internal Org.BouncyCastle.X509.X509Certificate BouncyCertificate
        {
            get { return DotNetUtilities.FromX509Certificate(Certificate); }
        }

        /// <summary>The serial number as in the certificate, most significant byte first.</summary>
        public byte[] SerialNumber
        {
            get { return BouncyCertificate.SerialNumber.ToByteArrayUnsigned(); }
        }

        public TElX509Name SubjectName
        {
            get { return new TElX509Name(BouncyCertificate.SubjectDN); }
        }

        public TElX509Name IssuerName
        {
            get { return new TElX509Name(BouncyCertificate.IssuerDN); }
        }

        public byte[] CertificateBinary
        {
            get { return Certificate.RawData; }
        }
    }

    public class TElX509Name
    {
        public string CommonName;
        public string OrganizationUnit;

        internal TElX509Name(X509Name name)
        {
            CommonName = string.Join(", ", name.GetValueList(X509Name.CN));
            OrganizationUnit = string.Join(", ", name.GetValueList(X509Name.OU));
        }
    }
}

namespace SBCustomCertStorage
{
    public class TElCustomCertStorage : IDisposable
    {
        protected List<TElX509Certificate> certificates = new List<TElX509Certificate>();

        public virtual TElX509Certificate get_Certificates(int Index)
        {
            return certificates[Index];
        }

        public void Dispose() { }
    }

    public class TElMemoryCertStorage : TElCustomCertStorage
    {
        public void Clear()
        {
            certificates.Clear();
        }

        public void Add(TElX509Certificate Certificate, bool CopyPrivateKey)
        {
            certificates.Add(Certificate);
        }
    }
}

namespace SBWinCertStorage
{
    /// <summary>
    /// The current user's system stores named in SystemStores, in the order the system lists them.
    /// </summary>
    public class TElWinCertStorage : SBCustomCertStorage.TElCustomCertStorage
    {
        public TElStringList SystemStores = new TElStringList();

        public override TElX509Certificate get_Certificates(int Index)
        {
            certificates.Clear();
            foreach (string name in SystemStores)
            {
                X509Store store = new X509Store((StoreName)Enum.Parse(typeof(StoreName), name, true), StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 certificate in store.Certificates)
                {
                    certificates.Add(new TElX509Certificate(certificate));
                }
                store.Close();
            }
            return certificates[Index];
        }
    }
}
