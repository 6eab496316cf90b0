/*
 * Stores an A.TR document flat: items of AtrHeader's groups appear as columns under the same
 * names, such as A07T1 or A12D, and SYS_DAT is reported as the document date through
 * IDocumentDateNameHolder.
 */
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.ATR
{
    /// <summary>
    /// The A.TR archive: one row a document, a column for each box (see DocumentRowMapper), plus
    /// what the archive list shows.
    /// </summary>
    [Record(Favorites = true)]
    public class atr_arc1 : OrmEntityRow, IDocumentDateNameHolder
    {
        /// <summary>
        /// nameof keeps the returned text in step if SYS_DAT is renamed.
        /// </summary>
        public string DocumentDateName => nameof(SYS_DAT);

        /// <summary>
        /// Identity column: the database assigns the value on insert, so new rows need not set it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ATR_ID { get; set; }

        /// <summary>
        /// When the document was saved.
        /// </summary>
        public DateTime? SYS_DAT { get; set; }

        public string A05S { get; set; }

        public string A06S { get; set; }

        public string Atr_nr { get; set; }

        /// <summary>
        /// A01 and A03 are single text columns beside A01S and A03S, while the header's A01 and A03
        /// are CompanyData groups.
        /// </summary>
        public string A01 { get; set; }

        public string A03 { get; set; }

        public string A01S { get; set; }

        public string A02D1 { get; set; }

        public DateTime? A02DD { get; set; }

        public string A02DN { get; set; }

        public string A03S { get; set; }

        /// <summary>
        /// One column for each item of A07Group; A08P1 to A08P6 follow the same pattern for
        /// A08Group.
        /// </summary>
        public string A07T1 { get; set; }

        public string A07T2 { get; set; }

        public string A07T3 { get; set; }

        public string A07T4 { get; set; }

        public string A07T5 { get; set; }

        public string A07T6 { get; set; }

        public string A08P1 { get; set; }

        public string A08P2 { get; set; }

        public string A08P3 { get; set; }

        public string A08P4 { get; set; }

        public string A08P5 { get; set; }

        public string A08P6 { get; set; }

        /// <summary>
        /// Dates stay nullable, matching the DateTime? items of A12Group, A13Group and A02Group.
        /// </summary>
        public DateTime? A12D { get; set; }

        public string A12F { get; set; }

        public string A12M { get; set; }

        public string A12N { get; set; }

        public string A12P { get; set; }

        public string A12S { get; set; }

        public string A12V1 { get; set; }

        public string A12V2 { get; set; }

        public DateTime? A13D { get; set; }

        public string A13P1 { get; set; }

        public string A13P2 { get; set; }

        public string A13V { get; set; }
    }
}
