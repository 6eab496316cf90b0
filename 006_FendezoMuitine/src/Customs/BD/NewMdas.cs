using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD
{
    public class NewMdas : OrmEntityRow
    {
        public NewMdas()
        {
            BuvimoVietaReference = new DocumentReferenceItem<string>(null, null, null, nameof(BuvimoVietaReference));
            CodeReference = new DocumentReferenceItem<string>(null, null, null, nameof(CodeReference));
            CountryReference = new DocumentReferenceItem<string>(null, null, null, nameof(CountryReference));
            DocTypeReference = new DocumentReferenceItem<string>(null, null, null, nameof(DocTypeReference));
            FirstCountryReference = new DocumentReferenceItem<string>(null, null, null, nameof(FirstCountryReference));
            KodasReference = new DocumentReferenceItem<string>(null, null, null, nameof(KodasReference));
            MSandelisReference = new DocumentReferenceItem<string>(null, null, null, nameof(MSandelisReference));
            MuitIstLTReference = new DocumentReferenceItem<string>(null, null, null, nameof(MuitIstLTReference));
            MuitIstReference = new DocumentReferenceItem<string>(null, null, null, nameof(MuitIstReference));
            SudVietaReference = new DocumentReferenceItem<string>(null, null, null, nameof(SudVietaReference));
            TipDeklReference = new DocumentReferenceItem<string>(null, null, null, nameof(TipDeklReference));
            TransportasReference = new DocumentReferenceItem<string>(null, null, null, nameof(TransportasReference));
            TypeReference = new DocumentReferenceItem<string>(null, null, null, nameof(TypeReference));
            Company = new MdasCompanyData(null, nameof(Company));
            SealsList = new DocumentCollection<SealInfo>(null, nameof(SealsList));
            TrNrList = new DocumentCollection<IdentityCrossingBorderListItem>(null, nameof(TrNrList));
            CarrierCompany = new MdasCompanyData(null, nameof(CarrierCompany));
            DeclarantCompany = new MdasCompanyData(null, nameof(DeclarantCompany));
        }

        public string DivLrn { get; set; }

        public bool LBruto { get; set; }

        public bool LPlanExit { get; set; }

        public bool LPlombos { get; set; }

        public bool LSarasas { get; set; }

        public string QerType { get; set; }

        /// <summary>
        /// Number of days (of the period the message covers).
        /// </summary>
        public int DienuSk { get; set; }

        public DateTime? dDate { get; set; }

        /// <summary>
        /// The class of the message being made.
        /// </summary>
        public Type MessagesType { get; set; }

        public DocumentReferenceItem<string> BuvimoVietaReference { get; }

        public DocumentReferenceItem<string> CodeReference { get; }

        public DocumentReferenceItem<string> CountryReference { get; }

        public DocumentReferenceItem<string> DocTypeReference { get; }

        public DocumentReferenceItem<string> FirstCountryReference { get; }

        public DocumentReferenceItem<string> KodasReference { get; }

        public DocumentReferenceItem<string> MSandelisReference { get; }

        public DocumentReferenceItem<string> MuitIstLTReference { get; }

        public DocumentReferenceItem<string> MuitIstReference { get; }

        public DocumentReferenceItem<string> SudVietaReference { get; }

        public DocumentReferenceItem<string> TipDeklReference { get; }

        public DocumentReferenceItem<string> TransportasReference { get; }

        public DocumentReferenceItem<string> TypeReference { get; }

        public MdasCompanyData Company { get; }

        public MdasCompanyData CarrierCompany { get; }

        public MdasCompanyData DeclarantCompany { get; }

        /// <summary>
        /// Seals of the consignment (LPlombos).
        /// </summary>
        public DocumentCollection<SealInfo> SealsList { get; }

        /// <summary>
        /// Identity numbers of the means of transport (LSarasas).
        /// </summary>
        public DocumentCollection<IdentityCrossingBorderListItem> TrNrList { get; }
    }
}
