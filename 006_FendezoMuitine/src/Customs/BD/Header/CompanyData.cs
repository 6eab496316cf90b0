using System;
using System.Linq;
using System.Reflection;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class CompanyData : BdDocumentGroup
    {
        public CompanyData() : this(null, null)
        {
        }

        public CompanyData(IDocument parent) : this(parent, null)
        {
        }

        public CompanyData(IDocument parent, string name) : base(parent, name)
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
            UserCode = new DocumentReferenceItem<string>(typeof(Core.Security.muitvart), nameof(Core.Security.muitvart.user_kod), this, nameof(UserCode));
            Zip = new DocumentItem<string>(this, nameof(Zip));
            CompanyCode = new DocumentItem<string>(this, nameof(CompanyCode));
            EoriNo = new DocumentItem<string>(this, nameof(EoriNo));
            Ioss = new DocumentItem<string>(this, nameof(Ioss));
            VatCode = new DocumentItem<string>(this, nameof(VatCode));
            Country = new DocumentReferenceItem<string>(typeof(Basic.Classification.Salys.salys), "kodas", this, nameof(Country));
            AeoCode = new DocumentReferenceItem<string>(null, null, this, nameof(AeoCode));
            EoriNoReference = new DocumentReferenceItem<string>(null, null, this, nameof(EoriNoReference));
            IsList = new DocumentItem<bool>(this, nameof(IsList));
            List = new DocumentCollection<BDHeaderListItem>(this, nameof(List));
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

        public DocumentReferenceItem<string> UserCode { get; }

        public DocumentItem<string> Zip { get; }

        public DocumentItem<string> CompanyCode { get; }

        public DocumentItem<string> EoriNo { get; }

        public DocumentItem<string> Ioss { get; }

        public DocumentItem<string> VatCode { get; }

        public DocumentReferenceItem<string> Country { get; }

        public DocumentReferenceItem<string> AeoCode { get; }

        /// <summary>
        /// The EORI number as the register picker edits it.
        /// </summary>
        public DocumentReferenceItem<string> EoriNoReference { get; }

        /// <summary>
        /// The box holds a list of companies instead of one.
        /// </summary>
        public DocumentItem<bool> IsList { get; }

        public DocumentCollection<BDHeaderListItem> List { get; }

        public string ListTitle { get; set; }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The company is edited on the NTKS (transit) data form.
        /// </summary>
        public bool DataForNTKSform { get; set; }

        /// <summary>
        /// Raised after the company was filled from a register pick.
        /// </summary>
        public event Action AfterCompanyPick;

        /// <summary>
        /// Raised when the address must be edited in its own form; without a subscriber the
        /// document's request is used.
        /// </summary>
        public event Action<DataSourceEventArgs> AddressFormRequest;

        /// <summary>
        /// Opens the address editor for this company; the form edits the company itself.
        /// </summary>
        public void EditAddress()
        {
            var eventArgs = new DataSourceEventArgs(this);
            if (AddressFormRequest != null)
                AddressFormRequest(eventArgs);
            else
                Bd?.ShowAddressForm(this, eventArgs);
        }

        /// <summary>
        /// With MustShowForm the register chosen by UserDbType (LT home companies, UZ foreign
        /// companies, DE declarants) is shown; the company picked there fills this one.
        /// </summary>
        public void EoriCodeChanged()
        {
            if (!MustShowForm)
                return;
            MustShowForm = false;
            var eventArgs = new DataSourceEventArgs(this) { SearchText = EoriNo.Value };
            if (!ChooseCompany(eventArgs) || eventArgs.Cancel)
                return;
            var row = eventArgs.DataSource as UserDBOrmEntityRow;
            if (row?.Company == null)
                return;
            Fill(row.Company);
            AfterCompanyPick?.Invoke();
        }

        /// <summary>
        /// Shows the register chosen by UserDbType through the document's requests (the declarants'
        /// register only a BD has); false when there is no document to ask.
        /// </summary>
        protected virtual bool ChooseCompany(DataSourceEventArgs eventArgs)
        {
            var document = Document as MuitineDocumentHead;
            if (document == null)
                return false;
            switch (UserDbType)
            {
                case "UZ":
                    document.ChooseForeignCompany(eventArgs);
                    break;
                case "DE":
                    Bd?.ChooseDecCompany(eventArgs);
                    break;
                default:
                    document.ChooseHomeCompany(eventArgs);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Copies the values of the other company's items of the same name into this one.
        /// </summary>
        public void Fill(CompanyData source, bool md = true)
        {
            if (source == null)
                return;
            foreach (PropertyInfo property in typeof(CompanyData).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.DeclaringType != typeof(CompanyData) || !typeof(DocumentItemBase<string>).IsAssignableFrom(property.PropertyType))
                    continue;
                var target = (DocumentItemBase<string>)property.GetValue(this, null);
                var value = (DocumentItemBase<string>)property.GetValue(source, null);
                if (target != null && value != null && !target.IsReadOnly)
                    target.Value = value.Value;
            }
        }

        /// <summary>
        /// Called when the country of the company was changed by the user.
        /// </summary>
        public virtual void CountryCodeEdit()
        {
        }
    }
}
