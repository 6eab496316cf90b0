using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// A declaration of a DTAR shipment: the goods lines with the same declaration sequence.
    /// </summary>
    public class DtarDeclaration : DtarTable
    {
        public string Id { get; set; }

        public string HeadId { get; set; }

        public int SequenceNumber { get; set; }

        /// <summary>
        /// Number (D07) of the declaration made for it.
        /// </summary>
        public string D07 { get; set; }

        public string State { get; set; }

        public string Currency { get; set; }

        public decimal Brutto { get; set; }

        public int AmountOfPieces { get; set; }

        public string Lrn { get; set; }

        public string Mrn { get; set; }

        [NotMapped]
        public List<DtarDetail> Details { get; } = new List<DtarDetail>();
    }
}
