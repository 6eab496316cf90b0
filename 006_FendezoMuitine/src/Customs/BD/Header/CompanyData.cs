using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class CompanyData : DocumentGroup
    {
        public CompanyData()
        {
            Address1 = new DocumentItem<string>(this, nameof(Address1));
            Address1Plain = new DocumentItem<string>(this, nameof(Address1Plain));
            Address2 = new DocumentItem<string>(this, nameof(Address2));
            Address2Plain = new DocumentItem<string>(this, nameof(Address2Plain));
            City = new DocumentItem<string>(this, nameof(City));
            Contact = new DocumentItem<string>(this, nameof(Contact));
            DeclarantCertificate = new DocumentItem<string>(this, nameof(DeclarantCertificate));
            DeclarantType = new DocumentItem<string>(this, nameof(DeclarantType));
            EMailAddress = new DocumentItem<string>(this, nameof(EMailAddress));
            Notes = new DocumentItem<string>(this, nameof(Notes));
            PhoneNumber = new DocumentItem<string>(this, nameof(PhoneNumber));
            SequenceNo = new DocumentItem<string>(this, nameof(SequenceNo));
            Street = new DocumentItem<string>(this, nameof(Street));
            Title1 = new DocumentItem<string>(this, nameof(Title1));
            Title2 = new DocumentItem<string>(this, nameof(Title2));
            UserCode = new DocumentItem<string>(this, nameof(UserCode));
            Zip = new DocumentItem<string>(this, nameof(Zip));
            CompanyCode = new DocumentItem<string>(this, nameof(CompanyCode));
            EoriNo = new DocumentItem<string>(this, nameof(EoriNo));
            Ioss = new DocumentItem<string>(this, nameof(Ioss));
            VatCode = new DocumentItem<string>(this, nameof(VatCode));
        }

        public CompanyData(IDocument parent) : base(parent)
        {
            Address1 = new DocumentItem<string>(this, nameof(Address1));
            Address1Plain = new DocumentItem<string>(this, nameof(Address1Plain));
            Address2 = new DocumentItem<string>(this, nameof(Address2));
            Address2Plain = new DocumentItem<string>(this, nameof(Address2Plain));
            City = new DocumentItem<string>(this, nameof(City));
            Contact = new DocumentItem<string>(this, nameof(Contact));
            DeclarantCertificate = new DocumentItem<string>(this, nameof(DeclarantCertificate));
            DeclarantType = new DocumentItem<string>(this, nameof(DeclarantType));
            EMailAddress = new DocumentItem<string>(this, nameof(EMailAddress));
            Notes = new DocumentItem<string>(this, nameof(Notes));
            PhoneNumber = new DocumentItem<string>(this, nameof(PhoneNumber));
            SequenceNo = new DocumentItem<string>(this, nameof(SequenceNo));
            Street = new DocumentItem<string>(this, nameof(Street));
            Title1 = new DocumentItem<string>(this, nameof(Title1));
            Title2 = new DocumentItem<string>(this, nameof(Title2));
            UserCode = new DocumentItem<string>(this, nameof(UserCode));
            Zip = new DocumentItem<string>(this, nameof(Zip));
            CompanyCode = new DocumentItem<string>(this, nameof(CompanyCode));
            EoriNo = new DocumentItem<string>(this, nameof(EoriNo));
            Ioss = new DocumentItem<string>(this, nameof(Ioss));
            VatCode = new DocumentItem<string>(this, nameof(VatCode));
        }

        public bool IsF4 { get; set; }

        public bool IsOneAddressLine { get; set; }

        public bool MustShowForm { get; set; }

        public string UserDbType { get; set; }

        public DocumentItem<string> Address1 { get; }

        public DocumentItem<string> Address1Plain { get; }

        public DocumentItem<string> Address2 { get; }

        public DocumentItem<string> Address2Plain { get; }

        public DocumentItem<string> City { get; }

        public DocumentItem<string> Contact { get; }

        public DocumentItem<string> DeclarantCertificate { get; }

        public DocumentItem<string> DeclarantType { get; }

        public DocumentItem<string> EMailAddress { get; }

        public DocumentItem<string> Notes { get; }

        public DocumentItem<string> PhoneNumber { get; }

        public DocumentItem<string> SequenceNo { get; }

        public DocumentItem<string> Street { get; }

        public DocumentItem<string> Title1 { get; }

        public DocumentItem<string> Title2 { get; }

        public DocumentItem<string> UserCode { get; }

        public DocumentItem<string> Zip { get; }

        public DocumentItem<string> CompanyCode { get; }

        public DocumentItem<string> EoriNo { get; }

        public DocumentItem<string> Ioss { get; }

        public DocumentItem<string> VatCode { get; }
    }
}
