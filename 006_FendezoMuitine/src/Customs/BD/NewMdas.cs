using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Mdas.IESUPLT;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// An electronic customs message being composed (the class of the message is MessagesType).
    /// The properties are the fields NewMdasMessagesUiModelController binds by name.
    /// </summary>
    public class NewMdas : DocumentGroup
    {
        private decimal grossMass;

        public NewMdas()
        {
            BuvimoVietaReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.PrekiuBuvimoVietos.prbuvvt), "kodas", this, nameof(BuvimoVietaReference));
            CodeReference = new DocumentReferenceItem<string>(null, null, this, nameof(CodeReference));
            CountryReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.Salys.salys), "kodas", this, nameof(CountryReference));
            DocTypeReference = new DocumentReferenceItem<string>(null, null, this, nameof(DocTypeReference));
            FirstCountryReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.Salys.salys), "kodas", this, nameof(FirstCountryReference));
            KodasReference = new DocumentReferenceItem<string>(null, null, this, nameof(KodasReference));
            MSandelisReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.MuitinesSandeliai.sandel), "kodas", this, nameof(MSandelisReference));
            MuitIstLTReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.MuitinesIstaigos.postaio), "kodas", this, nameof(MuitIstLTReference));
            MuitIstReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.MuitinesIstaigos.postai), "kodas", this, nameof(MuitIstReference));
            SudVietaReference = new DocumentReferenceItem<string>(null, null, this, nameof(SudVietaReference));
            TipDeklReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.DeklaracijuTipai.dekltip), "kodas", this, nameof(TipDeklReference));
            TransportasReference = new DocumentReferenceItem<string>(typeof(Basic.Classification.TransportoRusys.transpor), "kodas", this, nameof(TransportasReference));
            TypeReference = new DocumentReferenceItem<string>(null, null, this, nameof(TypeReference));
            Company = new MdasCompanyData(this, nameof(Company));
            SealsList = new DocumentCollection<SealInfo>(this, nameof(SealsList));
            TrNrList = new BdHeaderList<IdentityCrossingBorderListItem>(this, nameof(TrNrList));
            CarrierCompany = new MdasCompanyData(this, nameof(CarrierCompany));
            DeclarantCompany = new MdasCompanyData(this, nameof(DeclarantCompany));
            ImportOperationListFull = new DocumentCollection<ImportOperation>(this, nameof(ImportOperationListFull));
            MuitDuomListFull = new DocumentCollection<MuitDuomenys>(this, nameof(MuitDuomListFull));
            ManifestList = new DocumentCollection<ManifestItem>(this, nameof(ManifestList));
            IsvDokListFull = new DocumentCollection<IsvezimoDokumentas>(this, nameof(IsvDokListFull));
        }

        /// <summary>
        /// A new message of the class messagesType.
        /// </summary>
        public NewMdas(Type messagesType) : this()
        {
            MessagesType = messagesType;
        }

        public string DivLrn { get; set; }

        public bool LBruto { get; set; }

        public bool LPlanExit { get; set; }

        public bool LPlombos { get; set; }

        public bool LSarasas { get; set; }

        public bool LStore { get; set; }

        public bool LVieta { get; set; }

        public string QerType { get; set; }

        /// <summary>
        /// Guarantee kind: "0", "1" or "2".
        /// </summary>
        public string GrType { get; set; }

        /// <summary>
        /// Number of days (of the period the message covers).
        /// </summary>
        public int DienuSk { get; set; }

        public DateTime? dDate { get; set; }

        public DateTime? dDateFrom { get; set; }

        public DateTime? dDateTo { get; set; }

        public DateTime? GarDateFrom { get; set; }

        public DateTime? GarDateTo { get; set; }

        public DateTime? DocDate { get; set; }

        public DateTime? ArrivalDate { get; set; }

        public DateTime? dLaikas { get; set; }

        public DateTime? dLaikas2 { get; set; }

        public string Code { get; set; }

        public string Mrn { get; set; }

        public string AccCode { get; set; }

        public string ArrivalAgreedLocationOfGoods { get; set; }

        public string Place { get; set; }

        /// <summary>
        /// The name the message gives (not the name of the document part).
        /// </summary>
        public new string Name { get; set; }

        public string Eori { get; set; }

        public string InfoType { get; set; }

        public string TranspIdent { get; set; }

        public string Grn { get; set; }

        /// <summary>
        /// The path of the attached document.
        /// </summary>
        public string Value { get; set; }

        public string Description { get; set; }

        public string DocNr { get; set; }

        public string RefNum { get; set; }

        public int NumberOfPrek { get; set; }

        public int NumberOfPackages { get; set; }

        public int Versija { get; set; }

        public int nPartNumb { get; set; }

        /// <summary>
        /// The gross mass: the one entered while LBruto is set, else the sum of the goods rows.
        /// </summary>
        public decimal GrossMass
        {
            get { return LBruto ? grossMass : ManifestList.Where(item => !item.IsDeleted).Sum(item => item.GrossMass); }
            set { grossMass = value; }
        }

        /// <summary>
        /// The packages of all goods rows.
        /// </summary>
        public int NumberOfPieces => ManifestList.Where(item => !item.IsDeleted).Sum(item => item.NumberOfPackages);

        /// <summary>
        /// The class of the message being made.
        /// </summary>
        [NotMapped]
        public Type MessagesType { get; set; }

        /// <summary>
        /// The supplementary request (SUP) this message answers.
        /// </summary>
        [NotMapped]
        public IESUPLT SupRequest { get; set; }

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
        public BdHeaderList<IdentityCrossingBorderListItem> TrNrList { get; }

        public DocumentCollection<ImportOperation> ImportOperationListFull { get; }

        public DocumentCollection<MuitDuomenys> MuitDuomListFull { get; }

        /// <summary>
        /// The goods rows (transport document data) with their 547 documents.
        /// </summary>
        public DocumentCollection<ManifestItem> ManifestList { get; }

        public DocumentCollection<IsvezimoDokumentas> IsvDokListFull { get; }

        /// <summary>
        /// Makes the message the answer to a supplementary request of the declaration log: the
        /// declaration's LRN and MRN, and the request itself (null when the message is no
        /// IESUPLT).
        /// </summary>
        public void FillSupa(TraderLog log, IESUPLT source)
        {
            DivLrn = string.IsNullOrEmpty(log.LRN) ? log.clrnnum : log.LRN;
            Mrn = string.IsNullOrEmpty(log.MRN) ? log.cmrnnum : log.MRN;
            SupRequest = source;
        }

        /// <summary>
        /// The supplementary request as its message text (XML); empty without a request.
        /// </summary>
        public string GetSupRequestMultilineText()
        {
            if (SupRequest == null)
                return string.Empty;
            var settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            using (var writer = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(writer, settings))
                    new XmlSerializer(SupRequest.GetType()).Serialize(xmlWriter, SupRequest, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                return writer.ToString();
            }
        }

        /// <summary>
        /// Fills the message from a release of goods from the warehouse: the release's
        /// declaration (LRN, MRN, date), its reference as the document number, and a goods row for
        /// each of its lines with the 547 document it balances (the declaration of the stored line's
        /// consignment and the stored line's number).
        /// </summary>
        public void FillLb20ByWarehouseRelease(MsReleaseHead record)
        {
            DivLrn = record.DeclarationLrn.Value;
            Mrn = record.DeclarationMrn.Value;
            DocNr = record.Reference.Value;
            DocDate = record.DeclarationDate.Value;
            if (record.Id == 0 || MuitineApplication.Environment?.Database == null)
                return;
            foreach (var line in new OrmEntityRow().GetList<MsReleaseDetail>(MuitineApplication.Environment, new Expression().Eq(nameof(MsDetail.HeadId), record.Id)).OrderBy(item => item.Id))
            {
                var code = line.CommodityCode.Value ?? "";
                var item = new ManifestItem
                {
                    TransportDocumentReference = line.TransportDocumentReference.Value, GrossMass = line.Brutto, DescriptionOfGoods = line.Description.Value,
                    NumberOfPackages = line.NumberOfPlaces, HarmonisedSystemSubheadingCode = code.Length > 6 ? code.Substring(0, 6) : code
                };
                item.Documents.Add(new Balance547Record
                {
                    Mrn = line.Storage?.HeadDocument?.DeclarationMrn.Value, GoodsItemNumber = line.Storage?.SequenceNumber.Value ?? 0,
                    GrossMass = line.Brutto, NetMass = line.Netto, NumberOfPackages = line.NumberOfPlaces
                });
                ManifestList.Add(item);
            }
        }
    }
}
