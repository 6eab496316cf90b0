using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Fendezo.MDAS;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// A representative registered in MDAS: the person, the company's address, and the
    /// certificate the representative signs messages with.
    /// </summary>
    public class MdasRepresentativeData : DocumentGroup
    {
        public MdasRepresentativeData()
        {
            CreateItems();
        }

        public MdasRepresentativeData(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            Rin = new DocumentItem<string>(this, nameof(Rin));
            IsBroker = new DocumentItem<bool>(this, nameof(IsBroker));
            IsActive = new DocumentItem<bool>(this, nameof(IsActive));
            IsAdministrator = new DocumentItem<bool>(this, nameof(IsAdministrator));
            HasMuitineUser = new DocumentItem<bool>(this, nameof(HasMuitineUser));
            MuitineUser = new DocumentReferenceItem<string>(typeof(muitvart), nameof(muitvart.user_kod), this, nameof(MuitineUser));
            Name = new DocumentItem<string>(this, nameof(Name));
            LastName = new DocumentItem<string>(this, nameof(LastName));
            CompanyName = new DocumentItem<string>(this, nameof(CompanyName));
            Email = new DocumentItem<string>(this, nameof(Email));
            Password = new DocumentItem<string>(this, nameof(Password));
            ConfirmPassword = new DocumentItem<string>(this, nameof(ConfirmPassword));
            CertificateText = new DocumentItem<string>(this, nameof(CertificateText));
            Address = new CompanyData(this);
        }

        /// <summary>
        /// The representative's row in its table.
        /// </summary>
        public int Id { get; set; }

        public bool IsExternal { get; set; }

        [NotMapped]
        public RepresentativeDataKind DataKind { get; set; }

        /// <summary>
        /// The representative's personal code.
        /// </summary>
        public DocumentItem<string> Rin { get; private set; }

        public DocumentItem<bool> IsBroker { get; private set; }

        public DocumentItem<bool> IsActive { get; private set; }

        public DocumentItem<bool> IsAdministrator { get; private set; }

        public DocumentItem<bool> HasMuitineUser { get; private set; }

        /// <summary>
        /// The program's user the representative works as.
        /// </summary>
        public DocumentReferenceItem<string> MuitineUser { get; private set; }

        public DocumentItem<string> Name { get; private set; }

        public DocumentItem<string> LastName { get; private set; }

        /// <summary>
        /// Name and last name, for lists (Name hides DocumentGroup.Name, so a list can't read it by name).
        /// </summary>
        public string FullName => $"{Name.Value} {LastName.Value}".Trim();

        public DocumentItem<string> CompanyName { get; private set; }

        public DocumentItem<string> Email { get; private set; }

        public DocumentItem<string> Password { get; private set; }

        public DocumentItem<string> ConfirmPassword { get; private set; }

        /// <summary>
        /// Subject, issuer and validity of the certificate, for the form.
        /// </summary>
        public DocumentItem<string> CertificateText { get; private set; }

        public CompanyData Address { get; private set; }

        /// <summary>
        /// The address's parts the form edits, kept in the representative's row.
        /// </summary>
        public DocumentItem<string> Street => Address.Street;

        public DocumentItem<string> City => Address.City;

        public DocumentItem<string> Zip => Address.Zip;

        public DocumentReferenceItem<string> Country => Address.Country;

        /// <summary>
        /// A certificate file (.crt/.cer) picked to be registered.
        /// </summary>
        [NotMapped]
        public string CrtFile { get; set; }

        /// <summary>
        /// The certificate without its private key.
        /// </summary>
        [NotMapped]
        public MDASCertificate PublicCertificate { get; private set; }

        /// <summary>
        /// The certificate with its private key (PKCS#12) as base64, when the program generated it.
        /// </summary>
        [NotMapped]
        public string PrivateCertificateData { get; private set; }

        /// <summary>
        /// Takes the certificate of the file: a .p12/.pfx opened with the password (its private
        /// part is kept too), or a .cer/.crt.
        /// </summary>
        public void AssignCertificate(string fileName, string password = null)
        {
            var bytes = File.ReadAllBytes(fileName);
            var extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension == ".p12" || extension == ".pfx")
                AssignCertificateFromBase64String(Convert.ToBase64String(bytes), password);
            else
                SetCertificate(new X509Certificate2(bytes), null);
        }

        /// <summary>
        /// Takes the certificate picked from the store.
        /// </summary>
        public void AssignCertificate(MDASCertificate certificate)
        {
            SetCertificate(certificate.m_certificate, null);
        }

        public void AssignCertificateFromBase64String(string privateCertificateData, string password)
        {
            var certificate = new X509Certificate2(Convert.FromBase64String(privateCertificateData), password, X509KeyStorageFlags.Exportable);
            SetCertificate(certificate, privateCertificateData);
        }

        private void SetCertificate(X509Certificate2 certificate, string privateCertificateData)
        {
            PublicCertificate = new MDASCertificate { m_certificate = certificate };
            PrivateCertificateData = privateCertificateData;
            CertificateText.Value = $"{certificate.Subject}{System.Environment.NewLine}{certificate.Issuer}{System.Environment.NewLine}{certificate.NotBefore:yyyy-MM-dd} - {certificate.NotAfter:yyyy-MM-dd}";
            IsChanged = true;
        }
    }
}
