// Shared by the stand-ins that act as a certificate authority (each project links this file): a key of its own, made
// at its start, signs the PKCS#10 requests they are sent.
using System;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Muitine.Stubs
{
    public class CertificateAuthority
    {
        private readonly X509Name name;
        private readonly AsymmetricCipherKeyPair keys;

        public CertificateAuthority(string name)
        {
            this.name = new X509Name(name);
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            keys = generator.GenerateKeyPair();
        }

        /// <summary>
        /// The certificate of the request's (DER) holder, signed for two years; null when it names no holder (CN).
        /// InvalidDataException when the request is malformed or its signature does not match its key.
        /// </summary>
        public X509Certificate Issue(byte[] data)
        {
            Pkcs10CertificationRequest request;
            try
            {
                request = new Pkcs10CertificationRequest(data);
            }
            catch (Exception ex)
            {
                throw new InvalidDataException(ex.Message);
            }
            if (!request.Verify())
                throw new InvalidDataException("The request's signature does not match its key");
            var subject = request.GetCertificationRequestInfo().Subject;
            if (subject.GetValueList(X509Name.CN).All(string.IsNullOrWhiteSpace))
                return null;
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(subject);
            generator.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(2));
            generator.SetPublicKey(request.GetPublicKey());
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));
        }
    }
}
