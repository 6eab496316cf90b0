/*
 * Plain data classes that Load in HxEngine reads. A declaration has two optional parties and a
 * list of goods items, and each is copied field by field into an HxDocument.
 */
using System.Collections.Generic;

namespace Fendezo.Muitine.IMdas.Hx.HxImport
{
    /// <summary>
    /// A declaration as the data source gives it: its kind (H6, H7), LRN, parties and goods.
    /// </summary>
    public class HxSourceDeclaration
    {
        public string DeclarationType { get; set; }

        public string Lrn { get; set; }

        public string ReferenceNumberUCR { get; set; }

        public HxSourceCompany Exporter { get; set; }

        public HxSourceCompany Importer { get; set; }

        /// <summary>
        /// Starts as an empty list, so a declaration with no goods gives GoodsCount 0 instead of
        /// failing.
        /// </summary>
        public List<HxSourceGoodsItem> Goods { get; set; } = new List<HxSourceGoodsItem>();
    }

    /// <summary>
    /// Either party may be null, and FillCompany then leaves that company group unchanged.
    /// </summary>
    public class HxSourceCompany
    {
        public string IdentificationNumber { get; set; }

        public string Name { get; set; }

        public string StreetAndNumber { get; set; }

        public string City { get; set; }
    }

    public class HxSourceGoodsItem
    {
        public string DescriptionOfGoods { get; set; }

        public string CommodityCode { get; set; }

        public decimal GrossMass { get; set; }

        public decimal NetMass { get; set; }

        public decimal SupplementaryUnits { get; set; }
    }
}
