/*
 * Builds a self-signed X.509 certificate by hand in DER and writes it in two files. RunAction
 * assembles the subject name from Source, makes a new RSA key, encodes the to-be-signed part,
 * signs it with that key and wraps part, algorithm and signature into the final certificate. The
 * private helpers each return one complete tag-length-value block and nest by taking other blocks
 * as parts, so every structure is built inside out. The certificate is parsed back by
 * X509Certificate2 before anything is written, so an encoding error stops the run before any file
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Makes a self-signed signing certificate for a representative from the person, company and
    /// mail address of Source: TargetFileName with the extension p12 gets the certificate with
    /// its private key (protected by Source.Password), with the extension cer the public part.
    /// Failures are kept in IsError and Exception, not thrown.
    /// </summary>
    /// <remarks>
    /// The certificate is encoded here (DER) and signed with the key, because Mono does not
    /// support CertificateRequest.
    /// </remarks>
    public class X509CertificateGenerator : SimpleDataTaskRunner
    {
        /// <summary>
        /// The OIDs are written as dotted text and turned into DER by ObjectIdentifier: the first
        /// three name subject attributes, the next two the key and signature algorithms, and the
        /// last the key usage extension.
        /// </summary>
        private const string CommonNameOid = "2.5.4.3";
        private const string OrganizationOid = "2.5.4.10";
        private const string EmailAddressOid = "1.2.840.113549.1.9.1";
        private const string RsaEncryptionOid = "1.2.840.113549.1.1.1";
        private const string Sha256WithRsaOid = "1.2.840.113549.1.1.11";
        private const string KeyUsageOid = "2.5.29.15";

        /// <summary>
        /// The runner takes MuitineApplication.Environment when it is made, so
        /// MuitineApplication.Initialize must have run before an instance is created.
        /// </summary>
        public X509CertificateGenerator() : base(MuitineApplication.Environment, false)
        {
        }

        /// <summary>
        /// Must be set before the run; Name, LastName, CompanyName, Email and Password are all
        /// read, and Password protects the p12 file.
        /// </summary>
        public MdasRepresentativeData Source { get; set; }

        /// <summary>
        /// The file name of the results; its extension is replaced by p12 and cer.
        /// </summary>
        public string TargetFileName { get; set; }

        protected override void RunAction()
        {
            LogBegin(Klevas.Lang.GetString("SertifikatoGeneravimas"), 0);

            // The subject is a SEQUENCE of one-attribute SETs in the order person, company, mail;
            // blank fields are skipped, and with all three blank the name is the empty sequence 30
            // 00.
            var subject = new List<byte[]>();
            // Trim also drops the joining space when one part is empty, and two empty parts give
            // length 0, so no common name is added.
            string person = $"{Source.Name.Value} {Source.LastName.Value}".Trim();
            if (person.Length > 0)
                subject.Add(NameAttribute(CommonNameOid, 0x0C, person));
            if (!string.IsNullOrWhiteSpace(Source.CompanyName.Value))
                subject.Add(NameAttribute(OrganizationOid, 0x0C, Source.CompanyName.Value.Trim()));
            if (!string.IsNullOrWhiteSpace(Source.Email.Value))
                subject.Add(NameAttribute(EmailAddressOid, 0x16, Source.Email.Value.Trim()));
            byte[] name = Sequence(subject.ToArray());

            // The key stays alive until both files are written, because CopyWithPrivateKey and the
            // p12 export need it; it is disposed when the block ends.
            using (var key = Fendezo.MDAS.MDASCertificate.NewKey(2048))
            {
                // Only the public modulus and exponent are exported, for the key info inside the
                // certificate.
                RSAParameters publicKey = key.ExportParameters(false);
                // This sha256WithRSA identifier with NULL parameters goes both inside the signed
                // part and after it, and the two copies must be equal.
                byte[] algorithm = Sequence(ObjectIdentifier(Sha256WithRsaOid), Null());
                // SubjectPublicKeyInfo is the rsaEncryption algorithm followed by a BIT STRING
                // whose leading 0 byte means no unused bits, holding a SEQUENCE of modulus and
                // exponent.
                byte[] subjectPublicKeyInfo = Sequence(Sequence(ObjectIdentifier(RsaEncryptionOid), Null()),
                    Tlv(0x03, new byte[] { 0 }, Sequence(Integer(publicKey.Modulus), Integer(publicKey.Exponent))));

                var serialNumber = new byte[16];
                using (var random = RandomNumberGenerator.Create())
                    random.GetBytes(serialNumber);
                // Clearing the top bit keeps the serial non-negative, so Integer need not prepend
                // a zero and the serial stays at most 16 content bytes, or fewer when leading
                // bytes are zero.
                serialNumber[0] &= 0x7F;

                // The start is one minute in the past, so a check made at once, or on a clock
                // slightly behind, already finds the certificate valid; it expires one year after
                // that start.
                DateTime notBefore = DateTime.UtcNow.AddMinutes(-1);
                // Key usage (critical): digital signature and non-repudiation.
                byte[] keyUsage = Sequence(ObjectIdentifier(KeyUsageOid), Tlv(0x01, new byte[] { 0xFF }), Tlv(0x04, new byte[] { 0x03, 0x02, 0x06, 0xC0 }));

                // Fields follow the X.509 order: the [0] version 2 marks v3, which extensions
                // need; issuer and subject are the same name, and that makes the certificate
                // self-signed.
                byte[] certificateInfo = Sequence(
                    Tlv(0xA0, Integer(new byte[] { 2 })),
                    Integer(serialNumber),
                    algorithm,
                    name,
                    Sequence(UtcTime(notBefore), UtcTime(notBefore.AddYears(1))),
                    name,
                    subjectPublicKeyInfo,
                    Tlv(0xA3, Sequence(keyUsage)));
                // The signature covers exactly the DER bytes of certificateInfo; SHA-256 with
                // PKCS#1 v1.5 padding matches the sha256WithRSA identifier used in both places.
                byte[] signature = key.SignData(certificateInfo, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // The signature is wrapped as a BIT STRING with zero unused bits.
                byte[] certificateData = Sequence(certificateInfo, algorithm, Tlv(0x03, new byte[] { 0 }, signature));

                // The parsed certificate has no private key; CopyWithPrivateKey returns a second
                // certificate bound to key, and only that one can export the p12.
                using (var certificate = new X509Certificate2(certificateData))
                using (X509Certificate2 withKey = certificate.CopyWithPrivateKey(key))
                {
                    // The p12 file holds the certificate and its private key, encrypted with the
                    // password; File.WriteAllBytes replaces any existing file.
                    File.WriteAllBytes(Path.ChangeExtension(TargetFileName, "p12"), withKey.Export(X509ContentType.Pkcs12, Source.Password.Value));
                    // The cer file is the DER certificate alone, without the key.
                    File.WriteAllBytes(Path.ChangeExtension(TargetFileName, "cer"), certificate.Export(X509ContentType.Cert));
                }
            }

            // Reached only when nothing above threw.
            LogEnd(Klevas.Lang.GetString("SertifikatoGeneravimas"));
        }

        #region DER encoding

        /// <summary>
        /// The parts are joined and prefixed with the tag and a DER length: one byte below 128,
        /// otherwise 0x80 plus the count of big-endian length bytes, e.g. 300 content bytes
        /// (0x012C) give the length 82 01 2C.
        /// </summary>
        private static byte[] Tlv(byte tag, params byte[][] parts)
        {
            byte[] content = parts.SelectMany(part => part).ToArray();
            var result = new List<byte> { tag };
            int length = content.Length;
            if (length < 0x80)
                result.Add((byte)length);
            else
            {
                var lengthBytes = new List<byte>();
                for (; length > 0; length >>= 8)
                    lengthBytes.Insert(0, (byte)(length & 0xFF));
                result.Add((byte)(0x80 | lengthBytes.Count));
                result.AddRange(lengthBytes);
            }
            result.AddRange(content);
            return result.ToArray();
        }

        /// <summary>
        /// 0x30 is the DER SEQUENCE tag.
        /// </summary>
        private static byte[] Sequence(params byte[][] parts) => Tlv(0x30, parts);

        /// <summary>
        /// DER NULL with zero length, used as the parameters of both RSA algorithm identifiers.
        /// </summary>
        private static byte[] Null() => new byte[] { 0x05, 0x00 };

        /// <summary>
        /// A non-negative INTEGER from big-endian bytes.
        /// </summary>
        private static byte[] Integer(byte[] value)
        {
            // Leading zero bytes are stripped but the last byte is always kept, so an all-zero
            // value becomes a single 0; a zero is then prepended when the top bit is set, since
            // DER integers are signed, e.g. {0x00, 0x80} gives 02 02 00 80 and {2} gives 02 01 02.
            // The value needs at least one byte.
            int start = 0;
            while (start < value.Length - 1 && value[start] == 0)
                start++;
            byte[] digits = value.Skip(start).ToArray();
            if ((digits[0] & 0x80) != 0)
                digits = new byte[] { 0 }.Concat(digits).ToArray();
            return Tlv(0x02, digits);
        }

        private static byte[] ObjectIdentifier(string oid)
        {
            // The first two arcs share one byte, first*40+second; each later arc is base 128, most
            // significant group first, with the high bit set on all but its last byte, e.g.
            // "1.2.840" gives 2A 86 48 (42; then 840 = 6*128 + 72).
            long[] numbers = oid.Split('.').Select(long.Parse).ToArray();
            var result = new List<byte> { (byte)(numbers[0] * 40 + numbers[1]) };
            foreach (long number in numbers.Skip(2))
            {
                var encoded = new List<byte> { (byte)(number & 0x7F) };
                for (long rest = number >> 7; rest > 0; rest >>= 7)
                    encoded.Insert(0, (byte)(0x80 | (rest & 0x7F)));
                result.AddRange(encoded);
            }
            return Tlv(0x06, result.ToArray());
        }

        /// <summary>
        /// One attribute of a name: UTF8String (0x0C) or IA5String (0x16) value.
        /// </summary>
        private static byte[] NameAttribute(string oid, byte stringTag, string value)
        {
            // IA5String is ASCII; Encoding.ASCII turns characters outside ASCII into '?'.
            Encoding encoding = stringTag == 0x16 ? Encoding.ASCII : Encoding.UTF8;
            // Each attribute is its own SET holding one SEQUENCE of OID and value, so every field
            // is a separate relative distinguished name.
            return Tlv(0x31, Sequence(ObjectIdentifier(oid), Tlv(stringTag, encoding.GetBytes(value))));
        }

        private static byte[] UtcTime(DateTime time)
        {
            // UTCTime has a two-digit year, seconds and a trailing Z; ToUniversalTime leaves the
            // UtcNow-based values unchanged.
            return Tlv(0x17, Encoding.ASCII.GetBytes(time.ToUniversalTime().ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + "Z"));
        }

        #endregion
    }
}
