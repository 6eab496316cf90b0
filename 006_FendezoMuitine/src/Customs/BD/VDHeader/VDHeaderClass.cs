/*
 * Holds the fields of a VD header as document items owned by this group, along with three company
 * blocks, a VdBisMap and a few plain properties. The constructor creates every item under its
 * property name, so each item exists before anything reads it. FillByBD copies the parties and
 * delivery terms from a declaration header into this group. VDGoodsCount counts the declaration's
 * goods that have VDWAS set; for example, five goods with two flagged give 2, and no Bd gives 0.
 * Both reach beyond this group: FillByBD through the header passed in, and VDGoodsCount through Bd
 * from the base group.
 */
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.Vd.Bis;

namespace Fendezo.Muitine.Customs.BD.VDHeader
{
    public class VDHeaderClass : BdDocumentGroup
    {
        /// <summary>
        /// Chains with a null parent so both constructors build the same set of items.
        /// </summary>
        public VDHeaderClass() : this(null)
        {
        }

        public VDHeaderClass(IDocument parent) : base(parent)
        {
            // Items take their names from nameof, so renaming a property also renames the item it
            // creates.
            V10A1 = new DocumentItem<int>(this, nameof(V10A1));
            VdBisNo = new DocumentItem<int>(this, nameof(VdBisNo));
            // DeliveryTermsCode2 is a reference item created with its first two arguments null,
            // separate from the plain DeliveryTermsCode item that FillByBD writes.
            DeliveryTermsCode2 = new DocumentReferenceItem<string>(null, null, this, nameof(DeliveryTermsCode2));
            Is07AQFormFilled = new DocumentItem<bool>(this, nameof(Is07AQFormFilled));
            // The three companies are built the same way, each with this group as owner, its
            // property name, null and false.
            VdSender = new BdCompany(this, nameof(VdSender), null, false);
            VdReceiver = new BdCompany(this, nameof(VdReceiver), null, false);
            VdDeclarant = new BdCompany(this, nameof(VdDeclarant), null, false);
            // VdBisMap takes only this group, with no name argument, unlike the items around it.
            VdBisMap = new VdBisMap(this);
            Additional = new DocumentItem<int>(this, nameof(Additional));
            ContractNumberAndDate1 = new DocumentItem<string>(this, nameof(ContractNumberAndDate1));
            ContractNumberAndDate2 = new DocumentItem<string>(this, nameof(ContractNumberAndDate2));
            Date = new DocumentItem<string>(this, nameof(Date));
            DeclarantCertificateNo = new DocumentItem<string>(this, nameof(DeclarantCertificateNo));
            DeclarantRepresentativeTitle1 = new DocumentItem<string>(this, nameof(DeclarantRepresentativeTitle1));
            DeclarantRepresentativeTitle2 = new DocumentItem<string>(this, nameof(DeclarantRepresentativeTitle2));
            DeclarantRepresentativeTitle3 = new DocumentItem<string>(this, nameof(DeclarantRepresentativeTitle3));
            DeliveryTermsCode = new DocumentItem<string>(this, nameof(DeliveryTermsCode));
            InvoiceNumberAndDate = new DocumentItem<string>(this, nameof(InvoiceNumberAndDate));
            Place = new DocumentItem<string>(this, nameof(Place));
            PreviousSolutioNoAndDate = new DocumentItem<string>(this, nameof(PreviousSolutioNoAndDate));
            Remarks11 = new DocumentItem<string>(this, nameof(Remarks11));
            Remarks12 = new DocumentItem<string>(this, nameof(Remarks12));
            Remarks21 = new DocumentItem<string>(this, nameof(Remarks21));
            Remarks22 = new DocumentItem<string>(this, nameof(Remarks22));
            Remarks23 = new DocumentItem<string>(this, nameof(Remarks23));
            Remarks31 = new DocumentItem<string>(this, nameof(Remarks31));
            Remarks32 = new DocumentItem<string>(this, nameof(Remarks32));
            ServiceField1 = new DocumentItem<string>(this, nameof(ServiceField1));
            ServiceField2 = new DocumentItem<string>(this, nameof(ServiceField2));
            // The Is and Not flags for 07AQ to 09BQ are separate bools; nothing in this class
            // stops a pair such as Is07AQ and Not07AQ from both being true.
            Is07AQ = new DocumentItem<bool>(this, nameof(Is07AQ));
            Is07BQ = new DocumentItem<bool>(this, nameof(Is07BQ));
            Is07CQ = new DocumentItem<bool>(this, nameof(Is07CQ));
            Is08AQ = new DocumentItem<bool>(this, nameof(Is08AQ));
            Is08BQ = new DocumentItem<bool>(this, nameof(Is08BQ));
            Is09AQ = new DocumentItem<bool>(this, nameof(Is09AQ));
            Is09BQ = new DocumentItem<bool>(this, nameof(Is09BQ));
            // IsA to IsH are eight more independent bools, and nothing in this class links them.
            IsA = new DocumentItem<bool>(this, nameof(IsA));
            IsB = new DocumentItem<bool>(this, nameof(IsB));
            IsC = new DocumentItem<bool>(this, nameof(IsC));
            IsD = new DocumentItem<bool>(this, nameof(IsD));
            IsE = new DocumentItem<bool>(this, nameof(IsE));
            IsF = new DocumentItem<bool>(this, nameof(IsF));
            IsG = new DocumentItem<bool>(this, nameof(IsG));
            IsH = new DocumentItem<bool>(this, nameof(IsH));
            Not07AQ = new DocumentItem<bool>(this, nameof(Not07AQ));
            Not07BQ = new DocumentItem<bool>(this, nameof(Not07BQ));
            Not07CQ = new DocumentItem<bool>(this, nameof(Not07CQ));
            Not08AQ = new DocumentItem<bool>(this, nameof(Not08AQ));
            Not08BQ = new DocumentItem<bool>(this, nameof(Not08BQ));
            Not09AQ = new DocumentItem<bool>(this, nameof(Not09AQ));
            Not09BQ = new DocumentItem<bool>(this, nameof(Not09BQ));
        }

        public DocumentItem<int> Additional { get; }

        public DocumentItem<string> ContractNumberAndDate1 { get; }

        public DocumentItem<string> ContractNumberAndDate2 { get; }

        /// <summary>
        /// Date is held as text rather than a DateTime, so this class does no date parsing or
        /// checking.
        /// </summary>
        public DocumentItem<string> Date { get; }

        public DocumentItem<string> DeclarantCertificateNo { get; }

        public DocumentItem<string> DeclarantRepresentativeTitle1 { get; }

        public DocumentItem<string> DeclarantRepresentativeTitle2 { get; }

        public DocumentItem<string> DeclarantRepresentativeTitle3 { get; }

        public DocumentItem<string> DeliveryTermsCode { get; }

        public DocumentItem<string> InvoiceNumberAndDate { get; }

        public DocumentItem<string> Place { get; }

        public DocumentItem<string> PreviousSolutioNoAndDate { get; }

        /// <summary>
        /// Remarks come as numbered lines: 11 and 12, 21 to 23, then 31 and 32, and each is a
        /// separate string item.
        /// </summary>
        public DocumentItem<string> Remarks11 { get; }

        public DocumentItem<string> Remarks12 { get; }

        public DocumentItem<string> Remarks21 { get; }

        public DocumentItem<string> Remarks22 { get; }

        public DocumentItem<string> Remarks23 { get; }

        public DocumentItem<string> Remarks31 { get; }

        public DocumentItem<string> Remarks32 { get; }

        public DocumentItem<string> ServiceField1 { get; }

        public DocumentItem<string> ServiceField2 { get; }

        public DocumentItem<bool> Is07AQ { get; }

        public DocumentItem<bool> Is07BQ { get; }

        public DocumentItem<bool> Is07CQ { get; }

        public DocumentItem<bool> Is08AQ { get; }

        public DocumentItem<bool> Is08BQ { get; }

        public DocumentItem<bool> Is09AQ { get; }

        public DocumentItem<bool> Is09BQ { get; }

        public DocumentItem<bool> IsA { get; }

        public DocumentItem<bool> IsB { get; }

        public DocumentItem<bool> IsC { get; }

        public DocumentItem<bool> IsD { get; }

        public DocumentItem<bool> IsE { get; }

        public DocumentItem<bool> IsF { get; }

        public DocumentItem<bool> IsG { get; }

        public DocumentItem<bool> IsH { get; }

        public DocumentItem<bool> Not07AQ { get; }

        public DocumentItem<bool> Not07BQ { get; }

        public DocumentItem<bool> Not07CQ { get; }

        public DocumentItem<bool> Not08AQ { get; }

        public DocumentItem<bool> Not08BQ { get; }

        public DocumentItem<bool> Not09AQ { get; }

        public DocumentItem<bool> Not09BQ { get; }

        public DocumentItem<int> V10A1 { get; }

        public DocumentItem<int> VdBisNo { get; }

        public DocumentReferenceItem<string> DeliveryTermsCode2 { get; }

        /// <summary>
        /// Is07AQFormFilled is a bool item of its own, separate from Is07AQ and Not07AQ.
        /// </summary>
        public DocumentItem<bool> Is07AQFormFilled { get; }

        public BdCompany VdSender { get; }

        public BdCompany VdReceiver { get; }

        public BdCompany VdDeclarant { get; }

        public VdBisMap VdBisMap { get; }

        /// <summary>
        /// Caption of the side of the VD sheet being shown.
        /// </summary>
        public string LblPuse { get; set; }

        /// <summary>
        /// Goods of the declaration that are in the value declaration.
        /// </summary>
        public int VDGoodsCount => Bd?.Goods.Count(good => good.VDWAS.Value) ?? 0;

        /// <summary>
        /// Takes the sender, receiver, declarant and delivery terms of the declaration's header.
        /// </summary>
        public void FillByBD(BDHeader header, bool clean)
        {
            // A null header leaves every field untouched, so an earlier fill survives.
            if (header == null)
                return;
            // The sender comes from D02, the receiver from D08 and the declarant from D14, each
            // through BdCompany.Fill; the copies run in this order, so a failure in one leaves the
            // later ones uncopied.
            VdSender.Fill(header.D02);
            VdReceiver.Fill(header.D08);
            VdDeclarant.Fill(header.D14);
            // Delivery terms go into the plain DeliveryTermsCode item from D20.D20K, replacing
            // what was there; DeliveryTermsCode2 is not touched.
            DeliveryTermsCode.Value = header.D20.D20K.Value;
        }
    }
}
