/*
 * Holds one goods line read from SVS as plain settable properties with no logic of its own, so
 * whatever fills it decides what each field means. SvsRelations starts as an empty list, so code
 * can add to it or loop over it without a null check. The SvsCompany and SvsQuantity properties
 * start null, and the value types start at zero or DateTime.MinValue until they are set.
 */
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.SVS.Data
{
    /// <summary>
    /// A goods line as the SVS warehouse system holds it.
    /// </summary>
    public class SvsDataDetail
    {
        public List<SvsRelation> SvsRelations { get; set; } = new List<SvsRelation>();

        public string Type { get; set; }

        public string Status { get; set; }

        public string MdsDocumentId { get; set; }

        /// <summary>
        /// Stays 0 when nothing sets it, and nothing here ties it to MdsDocumentId.
        /// </summary>
        public int MdsDocumentLineNo { get; set; }

        public string MstStorageDocumentId { get; set; }

        /// <summary>
        /// Each Mst storage and release id and line id has an Alternate twin of the same type. The
        /// class keeps both and never chooses between them.
        /// </summary>
        public string MstAlternateStorageDocumentId { get; set; }

        public string MstReleaseDocumentId { get; set; }

        public string MstAlternateReleaseDocumentId { get; set; }

        public string MstStorageLineId { get; set; }

        public string MstAlternateStorageLineId { get; set; }

        public string MstReleaseLineId { get; set; }

        public string MstAlternateReleaseLineId { get; set; }

        public string MstCommodityCode { get; set; }

        public string CommodityCode { get; set; }

        public string Description { get; set; }

        public string DeclarationCode { get; set; }

        public string DeclarationMrn { get; set; }

        public DateTime DeclarationDate { get; set; }

        public SvsCompany Owner { get; set; }

        public decimal Brutto { get; set; }

        public decimal Netto { get; set; }

        public SvsQuantity MainQuantity { get; set; }

        public SvsQuantity AdditionalQuantity { get; set; }

        public SvsQuantity MDS31_Quantity { get; set; }

        public SvsQuantity MDS41Quantity { get; set; }

        public SvsQuantity Packages1 { get; set; }

        public SvsQuantity Packages2 { get; set; }

        public decimal Value { get; set; }

        public string AdditionalExpenses { get; set; }

        public decimal StorageArea { get; set; }

        public string Transport { get; set; }

        public string Container { get; set; }

        public string CargoReference { get; set; }

        public string PreviousDocumentReference { get; set; }

        public string CountryOfOrigin { get; set; }

        public string WarehouseCode { get; set; }

        public string ProcessingOperations { get; set; }

        public decimal TaxAmount { get; set; }

        public string CustomsProcedure { get; set; }
    }
}
