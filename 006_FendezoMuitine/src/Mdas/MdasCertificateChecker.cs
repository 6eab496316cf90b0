using System;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using System.Security.Cryptography.X509Certificates;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Mdas.Messages;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

namespace Fendezo.Muitine.Mdas
{
    /// <summary>
    /// Checks or sets the certificate MDAS messages are signed with (MdasParameters.SignCert,
    /// a thumbprint of the user's certificate store), as Mode says.
    /// </summary>
    public class MdasCertificateChecker : SimpleDataTaskRunner
    {
        public MdasCertificateChecker() : base(MuitineApplication.Environment, false)
        {
        }

        public MdasCertificateCheckerMode Mode { get; set; }

        /// <summary>
        /// Shown to the user before the certificate is replaced.
        /// </summary>
        public string WarningText { get; set; }

        /// <summary>
        /// Thumbprint of the store certificate AttachByThumbprintFromStorage takes.
        /// </summary>
        public string ThumbprintToAttachFromStorage { get; set; }

        protected override void RunAction()
        {
            switch (Mode)
            {
                case MdasCertificateCheckerMode.Check:
                    Check();
                    break;
                case MdasCertificateCheckerMode.AttachByThumbprintFromStorage:
                    Attach(ThumbprintToAttachFromStorage);
                    break;
                case MdasCertificateCheckerMode.ImportOldCertificate:
                case MdasCertificateCheckerMode.FindAll:
                    var certificate = new Fendezo.MDAS.MDASCertificate { m_lPrivateKeyRequired = true };
                    if (certificate.SetCertificate(Lang.GetString("SertifikatoRegistravimas")))
                        Register(certificate.m_certificate);
                    break;
                case MdasCertificateCheckerMode.Register:
                    Generate();
                    break;
            }
        }

        private static X509Certificate2 FindInStore(string thumbprint)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false).Cast<X509Certificate2>().FirstOrDefault();
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// The signing certificate must be set, be in the store with its private key and be valid now.
        /// </summary>
        private void Check()
        {
            var parameters = new MdasParameters();
            parameters.Initialize();
            if (string.IsNullOrWhiteSpace(parameters.SignCert))
                throw new InvalidOperationException(Lang.GetString("MdasSertifikatasNenurodytas"));
            var certificate = FindInStore(parameters.SignCert);
            if (certificate == null || !certificate.HasPrivateKey)
                throw new InvalidOperationException(Lang.GetString("MdasSertifikatasNerastas"));
            if (certificate.NotAfter < DateTime.Now || certificate.NotBefore > DateTime.Now)
                throw new InvalidOperationException(Lang.GetString("MdasSertifikatasNegalioja"));
        }

        /// <summary>
        /// Registers the certificate's public part with the MDAS service (PAR_WSADDRESS/certificates)
        /// and, once it is accepted, signs with it.
        /// </summary>
        private void Register(X509Certificate2 certificate)
        {
            using (var client = new HttpClient())
            {
                var response = client.PostAsync(MuitineApplication.Environment.MdasModule.PAR_WSADDRESS.Value.TrimEnd('/') + "/certificates",
                    new ByteArrayContent(certificate.Export(X509ContentType.Cert))).Result;
                var answer = XElement.Parse(response.Content.ReadAsStringAsync().Result);
                if ((string)answer.Attribute("status") != "Accepted")
                    throw new InvalidOperationException(answer.Value);
            }
            Attach(certificate.Thumbprint);
        }

        /// <summary>
        /// Makes a new key and has the MDAS service's certificate authority (PAR_WSADDRESS/certificates/request)
        /// sign a certificate of it for the trader (MdasParameters.Tin); the certificate goes into the store
        /// with its key and is signed with from then on.
        /// </summary>
        private void Generate()
        {
            var warning = new DataSourceEventArgs { SearchText = Lang.GetString("Taipne") };
            ShowWarning(WarningText, Lang.GetString("SertifikatoGeneravimas"), UiMessageBoxIcon.Warning, warning);
            if (warning.Cancel)
                return;
            var parameters = new MdasParameters();
            parameters.Initialize();
            var key = Fendezo.MDAS.MDASCertificate.NewKey(2048);
            var keys = DotNetUtilities.GetRsaKeyPair(key);
            var request = new Pkcs10CertificationRequest("SHA256WITHRSA", new X509Name("CN=" + parameters.Tin), keys.Public, null, keys.Private);
            X509Certificate2 certificate;
            using (var client = new HttpClient())
            {
                var response = client.PostAsync(MuitineApplication.Environment.MdasModule.PAR_WSADDRESS.Value.TrimEnd('/') + "/certificates/request",
                    new ByteArrayContent(request.GetEncoded())).Result;
                var answer = XElement.Parse(response.Content.ReadAsStringAsync().Result);
                if ((string)answer.Attribute("status") != "Accepted")
                    throw new InvalidOperationException(answer.Value);
                certificate = new X509Certificate2(Convert.FromBase64String(answer.Value));
            }
            new Fendezo.MDAS.MDASCertificate { m_certificate = certificate.CopyWithPrivateKey(key) }.AddCertificateToStore();
            Attach(certificate.Thumbprint);
        }

        private void Attach(string thumbprint)
        {
            if (FindInStore(thumbprint) == null)
                throw new InvalidOperationException(Lang.GetString("MdasSertifikatasNerastas"));
            var parameters = new MdasParameters();
            parameters.Initialize();
            parameters.SignCert = thumbprint;
            parameters.SaveParameters();
            LogMessage(thumbprint);
        }
    }
}
