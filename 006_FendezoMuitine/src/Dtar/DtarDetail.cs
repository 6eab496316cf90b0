using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// A goods line of a DTAR shipment; DeclarationSequence says which declaration it goes to.
    /// </summary>
    public class DtarDetail : DtarTable
    {
        public string Id { get; set; }

        public string HeadId { get; set; }

        public int SequenceNumber { get; set; }

        public int DeclarationSequence { get; set; }

        /// <summary>
        /// The declaration (DtarDeclaration.Id) of the declaration sequence.
        /// </summary>
        public string DeclarationId { get; set; }

        /// <summary>
        /// Number of the goods item (D321) the line is in its declaration.
        /// </summary>
        public int D321 { get; set; }

        public string CommodityCode { get; set; }

        public string Description { get; set; }

        public decimal InvoiceValue { get; set; }

        public string Currency { get; set; }

        public decimal AdditionalAmount { get; set; }

        public string AdditionalUnit { get; set; }

        [NotMapped]
        public bool IsInteractiveMode { get; set; }

        [NotMapped]
        public DtarHead Header { get; set; }

        [NotMapped]
        public DtarDeclaration Declaration { get; set; }

        /// <summary>
        /// The link of the line to the goods item of the declaration made from it.
        /// </summary>
        [NotMapped]
        public DtarBdMap BdMap { get; set; }
    }
}
