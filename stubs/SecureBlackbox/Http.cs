// Replacement for SecureBlackbox's HTTP and RFC 3161 time-stamp clients, over HttpWebRequest and
// BouncyCastle's TSP classes.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using SBSSLCommon;
using SBX509;

namespace SBSSLCommon
{
    public delegate void TSBCertificateValidateEvent(object Sender, TElX509Certificate X509Certificate, ref bool Validate);
}

namespace SBHTTPSClient
{
    public class TElHTTPRequestParams
    {
        public string Username;
        public string Password;
    }

    public class TElHTTPSClient : IDisposable
    {
        public TElHTTPRequestParams RequestParameters = new TElHTTPRequestParams();

        /// <summary>Gets an https server's certificate; Validate = false refuses the connection.</summary>
        public event TSBCertificateValidateEvent OnCertificateValidate;

        internal byte[] Post(string url, string contentType, byte[] body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = contentType;
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(
                Encoding.UTF8.GetBytes(RequestParameters.Username + ":" + RequestParameters.Password));
            request.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
            {
                bool validate = false;
                if (OnCertificateValidate != null)
                {
                    OnCertificateValidate(this, new TElX509Certificate(new X509Certificate2(certificate)), ref validate);
                }
                return validate;
            };
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (MemoryStream answer = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(answer);
                return answer.ToArray();
            }
        }

        public void Dispose() { }
    }
}

namespace SBHTTPTSPClient
{
    public class TElHTTPTSPClient : IDisposable
    {
        public SBHTTPSClient.TElHTTPSClient HTTPClient;
        public string URL;
        public string HashAlgorithm;

        /// <summary>
        /// Asks URL for a time stamp of the signer's signature value and adds the token as the
        /// signature-time-stamp unsigned attribute.
        /// </summary>
        internal CmsSignedData Timestamp(CmsSignedData signed)
        {
            SignerInformation signer = signed.GetSignerInfos().GetSigners().First();
            TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
            generator.SetCertReq(true);
            TimeStampRequest request = generator.Generate(HashAlgorithm,
                DigestUtilities.CalculateDigest(HashAlgorithm, signer.GetSignature()), BigInteger.ValueOf(DateTime.Now.Ticks));
            TimeStampResponse response = new TimeStampResponse(HTTPClient.Post(URL, "application/timestamp-query", request.GetEncoded()));
            response.Validate(request);
            if (response.TimeStampToken == null)
            {
                throw new TspException("The time-stamp authority granted no token: " + response.GetStatusString());
            }
            Org.BouncyCastle.Asn1.Cms.Attribute token = new Org.BouncyCastle.Asn1.Cms.Attribute(PkcsObjectIdentifiers.IdAASignatureTimeStampToken,
                new DerSet(Asn1Object.FromByteArray(response.TimeStampToken.GetEncoded())));
            signer = SignerInformation.ReplaceUnsignedAttributes(signer, new Org.BouncyCastle.Asn1.Cms.AttributeTable(new Asn1EncodableVector(token)));
            return CmsSignedData.ReplaceSigners(signed, new SignerInformationStore(signer));
        }

        public void Dispose() { }
    }
}
