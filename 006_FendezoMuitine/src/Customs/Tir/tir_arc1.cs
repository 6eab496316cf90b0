/*
 * An entity row of the TIR archive with no logic of its own. TIR_ID is the key and SYS_DAT the
 * save time. The other properties are the document's columns, all text except TirType,
 * AskTemplate, T12V1, T12V2, T12V3, T12VB and T14D. Reading and writing go through the
 * OrmEntityRow base, and the IDocumentDateNameHolder member points at SYS_DAT as the document's
 * date.
 */
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.Tir
{
    /// <summary>
    /// The TIR archive: one row a document, a column for each box (see DocumentRowMapper), plus
    /// what the archive list shows.
    /// </summary>
    [Record(Favorites = true)]
    public class tir_arc1 : OrmEntityRow, IDocumentDateNameHolder
    {
        /// <summary>
        /// Gives the name "SYS_DAT", not the date itself; nameof keeps the two in step if the
        /// property is renamed.
        /// </summary>
        public string DocumentDateName => nameof(SYS_DAT);

        /// <summary>
        /// The database fills this on insert, so a row not yet saved holds the int default of 0.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int TIR_ID { get; set; }

        /// <summary>
        /// When the document was saved.
        /// </summary>
        public DateTime? SYS_DAT { get; set; }

        public string T02MFULL { get; set; }

        public string T04PFULL { get; set; }

        public string T04AFULL { get; set; }

        public string T07TFULL { get; set; }

        public int TirType { get; set; }

        public string T08D1 { get; set; }

        public string T08D2 { get; set; }

        public string T08D3 { get; set; }

        public string T08D4 { get; set; }

        public string T08D5 { get; set; }

        public bool AskTemplate { get; set; }

        public string T05S { get; set; }

        public string T06S { get; set; }

        public string T15P { get; set; }

        public string Tir_Nr { get; set; }

        public string T00OF1 { get; set; }

        public string T00OF2 { get; set; }

        public string T00OF3 { get; set; }

        public string T00OF4 { get; set; }

        public string T00OF5 { get; set; }

        public string T00OF6 { get; set; }

        public string T02M1 { get; set; }

        public string T02M2 { get; set; }

        public string T02M3 { get; set; }

        public string T02M4 { get; set; }

        public string T04 { get; set; }

        public string T04S { get; set; }

        public string T07T1 { get; set; }

        public string T07T2 { get; set; }

        public string T07T3 { get; set; }

        public string T12M1 { get; set; }

        public string T12M12 { get; set; }

        public string T12M2 { get; set; }

        public string T12M22 { get; set; }

        public string T12M3 { get; set; }

        public string T12M32 { get; set; }

        public string T12PS { get; set; }

        public int T12V1 { get; set; }

        public string T12V12 { get; set; }

        public int T12V2 { get; set; }

        public string T12V22 { get; set; }

        public int T12V3 { get; set; }

        public string T12V32 { get; set; }

        public int T12VB { get; set; }

        public DateTime? T14D { get; set; }

        public string T14V { get; set; }
    }
}
