using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Fendezo.Framework.Core.Application;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;

namespace Fendezo.MDAS
{
    /// <summary>
    /// A certificate of the user's certificate store ("My") that MDAS and EMV messages are signed
    /// with, found by thumbprint, picked by the user, or read from a file. The program installs
    /// the windows that pick and show certificates (ShowCertificateStoreAction, ShowCertificateAction).
    /// </summary>
    public class MDASCertificate
    {
        private string thumbPrint;

        /// <summary>
        /// Shows the certificates (args, the certificates, the current one, the caption) and puts
        /// the chosen one into args.SourceObject.
        /// </summary>
        public static Action<ObjectEventArgs, X509Certificate2Collection, X509Certificate2, string> ShowCertificateStoreAction { get; set; }

        /// <summary>
        /// Shows a certificate's fields over the window of the handle.
        /// </summary>
        public static Action<IntPtr, X509Certificate2> ShowCertificateAction { get; set; }

        public X509Certificate2 m_certificate { get; set; }

        /// <summary>
        /// Only certificates with a private key may be picked.
        /// </summary>
        public bool m_lPrivateKeyRequired { get; set; }

        public string GetThumbPrint()
        {
            return m_certificate?.Thumbprint ?? thumbPrint;
        }

        public void SetThumbPrint(string thumbPrint)
        {
            this.thumbPrint = thumbPrint;
        }

        private static X509Store OpenStore(OpenFlags flags, string storeName = "My")
        {
            var store = new X509Store(storeName, StoreLocation.CurrentUser);
            store.Open(flags);
            return store;
        }

        /// <summary>
        /// Takes the store certificate of the thumbprint set; false when the store has none.
        /// </summary>
        public bool FindCertificateInStore()
        {
            if (string.IsNullOrWhiteSpace(thumbPrint))
                return false;
            var store = OpenStore(OpenFlags.ReadOnly);
            try
            {
                m_certificate = store.Certificates.Find(X509FindType.FindByThumbprint, thumbPrint, false).Cast<X509Certificate2>().FirstOrDefault();
            }
            finally
            {
                store.Close();
            }
            return m_certificate != null;
        }

        /// <summary>
        /// Lets the user pick a certificate of the store (with a private key when required);
        /// false when none was picked.
        /// </summary>
        public bool SetCertificate(string caption)
        {
            var store = OpenStore(OpenFlags.ReadOnly);
            X509Certificate2Collection certificates;
            try
            {
                certificates = new X509Certificate2Collection(store.Certificates.Cast<X509Certificate2>()
                    .Where(item => !m_lPrivateKeyRequired || item.HasPrivateKey).ToArray());
            }
            finally
            {
                store.Close();
            }
            var args = new ObjectEventArgs();
            ShowCertificateStoreAction?.Invoke(args, certificates, m_certificate, caption);
            if (!(args.SourceObject is X509Certificate2 certificate))
                return false;
            m_certificate = certificate;
            thumbPrint = certificate.Thumbprint;
            return true;
        }

        /// <summary>
        /// Reads the certificate of a .crt/.cer (or, with a password, .p12/.pfx) file.
        /// </summary>
        public void SetCertificateFromCrtFile(string fileName, string password)
        {
            m_certificate = string.IsNullOrEmpty(password)
                ? new X509Certificate2(File.ReadAllBytes(fileName))
                : new X509Certificate2(File.ReadAllBytes(fileName), password, X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            thumbPrint = m_certificate.Thumbprint;
        }

        /// <summary>
        /// A new RSA key of the length that a certificate can hold. Mono's certificates take a key only
        /// when its private numbers are written in their full lengths (it writes them padded, and its
        /// BoringSSL certificate refuses a number with a leading zero), so a certificate copied with a
        /// key of a shorter number (about one key in sixty) had no private key. Such a key is made again.
        /// </summary>
        public static RSACryptoServiceProvider NewKey(int length)
        {
            while (true)
            {
                var key = new RSACryptoServiceProvider(length);
                var parameters = key.ExportParameters(true);
                if (new[] { parameters.D, parameters.P, parameters.Q, parameters.DP, parameters.DQ, parameters.InverseQ }.All(part => part[0] != 0))
                    return key;
                key.Dispose();
            }
        }

        /// <summary>
        /// Puts the certificate into the user's store with its private key; one without its key
        /// takes the key its request keeps in the user's request store (certreq -new), when it is there.
        /// </summary>
        public void AddCertificateToStore()
        {
            var key = m_certificate.HasPrivateKey ? m_certificate.GetRSAPrivateKey() : FindRequestCertificates().FirstOrDefault(item => item.HasPrivateKey)?.GetRSAPrivateKey();
            if (key != null)
            {
                // Mono's store keeps the certificate only: it finds the key in the key container of
                // the certificate's hash (of its signed part). The container is written when
                // PersistKeyInCsp is set, so only after the key is imported.
                var stored = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = KeyContainerName(m_certificate) });
                stored.ImportParameters(key.ExportParameters(true));
                stored.PersistKeyInCsp = true;
                m_certificate = new X509Certificate2(m_certificate.RawData).CopyWithPrivateKey(stored);
            }
            var store = OpenStore(OpenFlags.ReadWrite);
            try
            {
                store.Add(m_certificate);
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Removes the certificate's pending request (made with its key) from the user's request
        /// store, if it is there; a store that cannot be opened is left alone.
        /// </summary>
        public void TryRemoveRequestCertificate()
        {
            var requests = FindRequestCertificates();
            if (requests.Count == 0)
                return;
            var store = OpenStore(OpenFlags.ReadWrite, "REQUEST");
            try
            {
                requests.ForEach(store.Remove);
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// The requests of the user's request store made with the certificate's key; none when the
        /// store cannot be opened.
        /// </summary>
        private List<X509Certificate2> FindRequestCertificates()
        {
            if (m_certificate == null)
                return new List<X509Certificate2>();
            try
            {
                var store = OpenStore(OpenFlags.ReadOnly, "REQUEST");
                try
                {
                    return store.Certificates.Cast<X509Certificate2>().Where(item => item.GetPublicKeyString() == m_certificate.GetPublicKeyString()).ToList();
                }
                finally
                {
                    store.Close();
                }
            }
            catch (CryptographicException)
            {
                return new List<X509Certificate2>();
            }
        }

        /// <summary>
        /// The key container a store certificate's key is kept in: the hash of the certificate's signed
        /// part, by which Mono's store finds the key again (the store itself keeps the certificate only).
        /// </summary>
        private static string KeyContainerName(X509Certificate2 certificate)
        {
            var parsed = new X509CertificateParser().ReadCertificate(certificate.RawData);
            var digest = parsed.SigAlgName.Substring(0, parsed.SigAlgName.IndexOf("WITH", StringComparison.OrdinalIgnoreCase));
            return Hex.ToHexString(DigestUtilities.CalculateDigest(digest, parsed.GetTbsCertificate())).ToUpperInvariant();
        }

        public void ShowCertificate(IntPtr parentHandle)
        {
            if (m_certificate != null)
                ShowCertificateAction?.Invoke(parentHandle, m_certificate);
        }

        /// <summary>
        /// Writes the certificate to the file in the format; false when it has none.
        /// </summary>
        public bool SaveToFile(string fileName, string password, X509ContentType contentType)
        {
            if (m_certificate == null)
                return false;
            File.WriteAllBytes(fileName, string.IsNullOrEmpty(password) ? m_certificate.Export(contentType) : m_certificate.Export(contentType, password));
            return true;
        }
    }
}
