using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// A goods row of a manifest (transport document data) with the 547 documents of its goods.
    /// </summary>
    public class ManifestItem : OrmEntityRow
    {
        public string TransportDocumentReference { get; set; }

        public decimal GrossMass { get; set; }

        public string DescriptionOfGoods { get; set; }

        public string TypeOfPackages { get; set; }

        public int NumberOfPackages { get; set; }

        public string ShippingMarks { get; set; }

        public string HarmonisedSystemSubheadingCode { get; set; }

        /// <summary>
        /// The 547 documents the goods of this row come under.
        /// </summary>
        public OrmEntity<Balance547Record> Documents { get; } = new OrmEntity<Balance547Record>();
    }
}
