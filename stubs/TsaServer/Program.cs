// Stand-in time-stamp authority (RFC 3161) for trying and testing the program's time stamps: it
// listens on 127.0.0.1 at the given port, wants HTTP basic authentication with the given user
// name and password, and signs tokens with a TSA certificate that it makes at start.
// Usage: mono TsaServer.exe PORT USER PASSWORD
using System;
using System.IO;
using System.Net;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace TsaServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string credentials = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(args[1] + ":" + args[2]));
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();

            X509V3CertificateGenerator certificates = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=Test TSA, O=TsaServer");
            certificates.SetSerialNumber(BigInteger.One);
            certificates.SetIssuerDN(name);
            certificates.SetSubjectDN(name);
            certificates.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificates.SetNotAfter(DateTime.UtcNow.AddYears(1));
            certificates.SetPublicKey(pair.Public);
            certificates.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping));
            X509Certificate certificate = certificates.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private, random));
            File.WriteAllBytes("tsa.cer", certificate.GetEncoded());

            TimeStampTokenGenerator tokens = new TimeStampTokenGenerator(pair.Private, certificate, TspAlgorithms.Sha256, "1.2.3.4.1");
            tokens.SetCertificates(CollectionUtilities.CreateStore(new[] { certificate }));
            TimeStampResponseGenerator responses = new TimeStampResponseGenerator(tokens, TspAlgorithms.Allowed);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("TSA listening on http://127.0.0.1:" + args[0] + "/");
            long serial = 1;
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    if (context.Request.Headers["Authorization"] != credentials)
                    {
                        context.Response.StatusCode = 401;
                        context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"TSA\"");
                        continue;
                    }
                    MemoryStream body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    TimeStampRequest request = new TimeStampRequest(body.ToArray());
                    byte[] answer = responses.Generate(request, BigInteger.ValueOf(serial++), DateTime.UtcNow).GetEncoded();
                    context.Response.ContentType = "application/timestamp-reply";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    context.Response.StatusCode = 400;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }
    }
}
