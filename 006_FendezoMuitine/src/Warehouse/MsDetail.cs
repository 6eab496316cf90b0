/*
 * Models one goods line of a warehouse consignment as DocumentItem fields, which the constructor
 * creates and binds to the line by name. Flat properties such as Amount and Brutto read and write
 * through Total, so the table columns map onto them. The head is loaded lazily from HeadId through
 * the ReadHead that each subclass supplies. UpdateDetailsSequenceNumber reads the sibling lines,
 * renumbers them together with this one, and saves only those whose number changed.
 */
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A goods line of a warehouse consignment (storage or release).
    /// </summary>
    public abstract class MsDetail : WarehouseTable
    {
        private MsHead headDocument;

        /// <summary>
        /// Each item gets this line as its owner and its property name as its key, so renaming a
        /// property also renames the key. Reference items name the classification type and the
        /// "kodas" column they look values up in; NationalAdditionalCode and TransportDocumentType
        /// get no type or column.
        /// </summary>
        public MsDetail()
        {
            SequenceNumber = new DocumentItem<int>(this, nameof(SequenceNumber));
            CommodityCode = new WarehouseCommodityItem(this, nameof(CommodityCode));
            Description = new DocumentItem<string>(this, nameof(Description));
            AdditionalProcedure = new DocumentReferenceItem<string>(typeof(Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(AdditionalProcedure));
            CountryOfOrigin = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(CountryOfOrigin));
            CountryOfExport = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(CountryOfExport));
            CountryOfDestination = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(CountryOfDestination));
            Preference = new DocumentReferenceItem<string>(typeof(Basic.Classification.Preferencijos.prefere), "kodas", this, nameof(Preference));
            AdditionalGoodsCode = new DocumentItem<string>(this, nameof(AdditionalGoodsCode));
            NationalAdditionalCode = new DocumentReferenceItem<string>(null, null, this, nameof(NationalAdditionalCode));
            IsEuGood = new DocumentItem<bool>(this, nameof(IsEuGood));
            // The flat figure properties read through Total, so it is built here and never
            // replaced.
            Total = new StatisticsOfDetail(this, nameof(Total));
            AdditionalInfo = new DocumentItem<string>(this, nameof(AdditionalInfo));
            StoragePlace = new DocumentItem<string>(this, nameof(StoragePlace));
            TransportDocumentType = new DocumentReferenceItem<string>(null, null, this, nameof(TransportDocumentType));
            TransportDocumentReference = new DocumentItem<string>(this, nameof(TransportDocumentReference));
            ExporterOfGoods = new WarehouseCompany(this, nameof(ExporterOfGoods));
            ControlRemarks = new DocumentItem<string>(this, nameof(ControlRemarks));
        }

        public int Id { get; set; }

        public int HeadId { get; set; }

        /// <summary>
        /// The head the line is being edited under, when a form gave one.
        /// </summary>
        [NotMapped]
        public object parentRef { get; set; }

        /// <summary>
        /// The head of the line, read by HeadId when first asked for.
        /// </summary>
        [NotMapped]
        public MsHead HeadDocument
        {
            get
            {
                // With HeadId 0 or no database, null is returned and nothing is kept, so a later
                // get tries again. Once a head is read it is kept, and later changes to HeadId do
                // not reload it.
                if (headDocument == null && HeadId != 0 && MuitineApplication.Environment?.Database != null)
                    headDocument = ReadHead();
                return headDocument;
            }
            // Setting a head replaces the kept one, even if its id differs from HeadId. Setting
            // null lets the next get read it again.
            set { headDocument = value; }
        }

        public DocumentItem<int> SequenceNumber { get; }

        public WarehouseCommodityItem CommodityCode { get; }

        public DocumentItem<string> Description { get; }

        public DocumentReferenceItem<string> AdditionalProcedure { get; }

        public DocumentReferenceItem<string> CountryOfOrigin { get; }

        public DocumentReferenceItem<string> CountryOfExport { get; }

        public DocumentReferenceItem<string> CountryOfDestination { get; }

        public DocumentReferenceItem<string> Preference { get; }

        public DocumentItem<string> AdditionalGoodsCode { get; }

        public DocumentReferenceItem<string> NationalAdditionalCode { get; }

        public DocumentItem<bool> IsEuGood { get; }

        public StatisticsOfDetail Total { get; }

        // The table keeps the figures of Total in columns of their own names (AMOUNT, UNIT, ...).

        public decimal Amount
        {
            // Each figure reads and writes the matching item of Total, so a change made here and a
            // change made through Total are the same change.
            get { return Total.Amount.Value; }
            set { Total.Amount.Value = value; }
        }

        public string Unit
        {
            get { return Total.Unit.Value; }
            set { Total.Unit.Value = value; }
        }

        public decimal AdditionalAmount
        {
            get { return Total.AdditionalAmount.Value; }
            set { Total.AdditionalAmount.Value = value; }
        }

        public string AdditionalUnit
        {
            get { return Total.AdditionalUnit.Value; }
            set { Total.AdditionalUnit.Value = value; }
        }

        public int NumberOfPlaces
        {
            get { return Total.NumberOfPlaces.Value; }
            set { Total.NumberOfPlaces.Value = value; }
        }

        public decimal Brutto
        {
            get { return Total.Brutto.Value; }
            set { Total.Brutto.Value = value; }
        }

        public decimal Netto
        {
            get { return Total.Netto.Value; }
            set { Total.Netto.Value = value; }
        }

        public decimal StorageArea
        {
            get { return Total.StorageArea.Value; }
            set { Total.StorageArea.Value = value; }
        }

        public decimal Value
        {
            get { return Total.Value.Value; }
            set { Total.Value.Value = value; }
        }

        public string Currency
        {
            get { return Total.Currency.Value; }
            set { Total.Currency.Value = value; }
        }

        public decimal StatisticalValue
        {
            get { return Total.StatisticalValue.Value; }
            set { Total.StatisticalValue.Value = value; }
        }

        public decimal Duty
        {
            get { return Total.Duty.Value; }
            set { Total.Duty.Value = value; }
        }

        public decimal Vat
        {
            get { return Total.Vat.Value; }
            set { Total.Vat.Value = value; }
        }

        public decimal Excise
        {
            get { return Total.Excise.Value; }
            set { Total.Excise.Value = value; }
        }

        public DocumentItem<string> AdditionalInfo { get; }

        public DocumentItem<string> StoragePlace { get; }

        public DocumentReferenceItem<string> TransportDocumentType { get; }

        public DocumentItem<string> TransportDocumentReference { get; }

        public WarehouseCompany ExporterOfGoods { get; }

        public DocumentItem<string> ControlRemarks { get; }

        /// <summary>
        /// HeadDocument calls this only when HeadId is not 0, a database is present, and no head is
        /// kept yet.
        /// </summary>
        protected abstract MsHead ReadHead();

        /// <summary>
        /// What the confirmation of its consignment does to the stock.
        /// </summary>
        public abstract void Confirm();

        /// <summary>
        /// The line's own parts; the head and the stored line it points to are documents of
        /// their own and are left out.
        /// </summary>
        public override IEnumerable<IDocument> GetChildren()
        {
            // The names are compared as strings, so Header and Storage from the subclasses are
            // skipped on any line type that has them. Without this list, the walk would step into
            // the head or the stored line and their children.
            var linked = new[] { nameof(HeadDocument), nameof(MsStorageDetail.Header), nameof(MsReleaseDetail.Storage), nameof(Parent), nameof(Document) };
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue with no index arguments cannot read them.
                if (!typeof(IDocument).IsAssignableFrom(property.PropertyType) || property.GetIndexParameters().Length > 0
                    || linked.Contains(property.Name))
                    continue;
                // A null value or the line itself is not yielded, so a property that returns this
                // cannot make the walk loop.
                if (property.GetValue(this, null) is IDocument child && child != this)
                    yield return child;
            }
            foreach (var part in Parts)
                yield return part;
        }

        /// <summary>
        /// Numbers the lines of the head 1, 2, ... in their present order (a line without a
        /// number goes last) and writes the changed numbers.
        /// </summary>
        public void UpdateDetailsSequenceNumber()
        {
            // A line without a head has no siblings to number against.
            if (HeadId == 0)
                return;
            // The stored copy of this line is left out by Id and the object in memory is added
            // instead, so its current, possibly unsaved, number is the one that counts.
            var lines = MuitineApplication.Environment.Database.Select(GetType(), new Expression().Eq(nameof(HeadId), HeadId))
                .OfType<MsDetail>().Where(item => item.Id != Id).ToList();
            lines.Add(this);
            var number = 0;
            // Lines numbered above 0 come first by number; lines with 0 or less follow in the
            // order read, because OrderBy keeps ties in order. For example, numbers 3, 0, 1 sort
            // to 1, 3, 0 and become 1, 2, 3: the line that had 1 keeps it, the one with 3 gets 2,
            // and the one with 0 gets 3. Two lines both numbered 2 keep their read order and get
            // consecutive numbers.
            foreach (var line in lines.OrderBy(item => item.SequenceNumber.Value > 0 ? 0 : 1).ThenBy(item => item.SequenceNumber.Value).ToList())
            {
                number++;
                if (line.SequenceNumber.Value == number)
                    continue;
                line.SequenceNumber.Value = number;
                // This line gets its new number only in memory, and saving it is left to the
                // caller.
                if (line != this)
                {
                    // Every other changed line is saved at once, one Save per line, after its
                    // environment and IsNew are set.
                    line.EnvironmentCore = MuitineApplication.Environment;
                    line.IsNew = false;
                    line.Save();
                }
            }
        }
    }
}
