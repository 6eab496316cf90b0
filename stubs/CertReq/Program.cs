// Stand-in for Windows' command interpreter (cmd.exe) and its certificate request tool (certreq.exe), which are not on
// this machine: the BAP certificate wizard runs "cmd.exe /c certreq -new <request.inf> <request.csr>", and off
// Windows it runs this program (cmd.exe beside the program) with the same arguments. It does what certreq -new does
// with the wizard's INF: reads the Subject (and KeyLength, default 2048) of its [NewRequest], makes a new RSA key and
// writes a PKCS#10 request of that subject signed with it (SHA-256, base64 between certreq's own header lines). As
// certreq keeps the request's key in the user's request store for the certificate that comes back, the key is kept in
// this machine's store (Mono's X509Store "REQUEST" of the current user): a self-signed certificate of the subject and
// key, the key in the key container Mono's store finds it by. Any other command is refused as cmd.exe refuses an unknown one.
// usage: mono cmd.exe /c certreq -new <inf> <csr>
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;

namespace Muitine.Stubs.CertReq
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 5 || args[0].ToLowerInvariant() != "/c" || args[1].ToLowerInvariant() != "certreq" || args[2].ToLowerInvariant() != "-new")
            {
                Console.WriteLine($"'{(args.Length > 1 ? args[1] : "")}' is not recognized as an internal or external command, operable program or batch file.");
                return 1;
            }
            var inf = File.ReadAllText(args[3]);
            var subject = Regex.Match(inf, @"^\s*Subject\s*=\s*""(.*)""\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (!subject.Success)
            {
                Console.WriteLine($"CertReq: {args[3]}: the request has no Subject");
                return 1;
            }
            var length = Regex.Match(inf, @"^\s*KeyLength\s*=\s*(\d+)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), length.Success ? int.Parse(length.Groups[1].Value) : 2048));
            // Mono's store hands a kept key back to its certificate only when each private part fills its length: it
            // writes them padded, and its (BoringSSL) certificate refuses a number with a leading zero, so about one
            // key in twelve showed no private key. Such a key is made again.
            AsymmetricCipherKeyPair key;
            do
                key = keys.GenerateKeyPair();
            while (!FillsItsLengths(DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)key.Private)));
            var request = new Pkcs10CertificationRequest("SHA256WITHRSA", new X509Name(subject.Groups[1].Value), key.Public, null, key.Private);
            KeepKey(new X509Name(subject.Groups[1].Value), key);
            File.WriteAllText(args[4], "-----BEGIN NEW CERTIFICATE REQUEST-----\r\n"
                + Convert.ToBase64String(request.GetEncoded(), Base64FormattingOptions.InsertLineBreaks)
                + "\r\n-----END NEW CERTIFICATE REQUEST-----\r\n");
            Console.WriteLine("CertReq: Request Created");
            return 0;
        }

        private static bool FillsItsLengths(RSAParameters key)
        {
            return key.D[0] != 0 && key.P[0] != 0 && key.Q[0] != 0 && key.DP[0] != 0 && key.DQ[0] != 0 && key.InverseQ[0] != 0;
        }

        /// <summary>
        /// Puts the request's certificate (self-signed) into the user's request store, its key into the key container
        /// of the certificate's hash (of its signed part), where Mono's store looks for a certificate's key.
        /// </summary>
        private static void KeepKey(X509Name subject, AsymmetricCipherKeyPair key)
        {
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(subject);
            generator.SetSubjectDN(subject);
            generator.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(key.Public);
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", key.Private));
            var container = new CspParameters { KeyContainerName = Hex.ToHexString(DigestUtilities.CalculateDigest("SHA256", certificate.GetTbsCertificate())).ToUpperInvariant() };
            // The container is written when PersistKeyInCsp is set, so only after the key is imported.
            var stored = new RSACryptoServiceProvider(container);
            stored.ImportParameters(DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)key.Private));
            stored.PersistKeyInCsp = true;
            var store = new X509Store("REQUEST", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(new X509Certificate2(certificate.GetEncoded()));
            store.Close();
        }
    }
}
