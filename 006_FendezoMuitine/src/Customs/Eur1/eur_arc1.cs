/*
 * Defines the ORM row that holds one saved EUR.1 document. The database assigns the EUR1_ID key.
 * SYS_DAT is named to IDocumentDateNameHolder as the row's date column. Every other property holds
 * one stored value. Only the key, the four nullable dates and E11POZ are not strings.
 */
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.EUR1
{
    /// <summary>
    /// The EUR.1 archive: one row a document, a column for each box (see DocumentRowMapper), plus
    /// what the archive list shows.
    /// </summary>
    [Record(Favorites = true)]
    public class eur_arc1 : OrmEntityRow, IDocumentDateNameHolder
    {
        /// <summary>
        /// Returns the property's name, not its date, through nameof. A reader of
        /// IDocumentDateNameHolder looks the date up by this name, and renaming SYS_DAT changes
        /// this string with it.
        /// </summary>
        public string DocumentDateName => nameof(SYS_DAT);

        /// <summary>
        /// Identity key filled by the database on insert. A row created in code holds 0, the int
        /// default, until the database assigns its number.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int EUR1_ID { get; set; }

        /// <summary>
        /// When the document was saved.
        /// </summary>
        public DateTime? SYS_DAT { get; set; }

        public string E01PFULL { get; set; }

        public string E01AFULL { get; set; }

        public string E01K { get; set; }

        public string E03PFULL { get; set; }

        public string E03AFULL { get; set; }

        public string E03K { get; set; }

        public string T06TFULL { get; set; }

        public string E02S { get; set; }

        public string E04S { get; set; }

        public string E05S { get; set; }

        public string Eur1_nr { get; set; }

        public string Isdreik1 { get; set; }

        public string Isdreik2 { get; set; }

        public DateTime? Pdata { get; set; }

        /// <summary>
        /// Pdokum1 to Pdokum8, Psalyg1 to Psalyg7, E06T1 to E06T6 and E07P1 to E07P6 are fixed
        /// numbered columns. One more line in any set needs a new property and column.
        /// </summary>
        public string Pdokum1 { get; set; }

        public string Pdokum2 { get; set; }

        public string Pdokum3 { get; set; }

        public string Pdokum4 { get; set; }

        public string Pdokum5 { get; set; }

        public string Pdokum6 { get; set; }

        public string Pdokum7 { get; set; }

        public string Pdokum8 { get; set; }

        public string Pparas { get; set; }

        public string Psalyg1 { get; set; }

        public string Psalyg2 { get; set; }

        public string Psalyg3 { get; set; }

        public string Psalyg4 { get; set; }

        public string Psalyg5 { get; set; }

        public string Psalyg6 { get; set; }

        public string Psalyg7 { get; set; }

        public string Pvieta { get; set; }

        public string E01 { get; set; }

        public string E03 { get; set; }

        public string E01S { get; set; }

        public string E03S { get; set; }

        public string E06T1 { get; set; }

        public string E06T2 { get; set; }

        public string E06T3 { get; set; }

        public string E06T4 { get; set; }

        public string E06T5 { get; set; }

        public string E06T6 { get; set; }

        public string E07P1 { get; set; }

        public string E07P2 { get; set; }

        public string E07P3 { get; set; }

        public string E07P4 { get; set; }

        public string E07P5 { get; set; }

        public string E07P6 { get; set; }

        /// <summary>
        /// E11D and E12D, like Pdata and SYS_DAT, are nullable, so a row with no date holds null
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime? E11D { get; set; }

        public string E11F { get; set; }

        public string E11M { get; set; }

        public string E11N { get; set; }

        public string E11P { get; set; }

        /// <summary>
        /// E11POZ is a plain bool, so it can never be null and a new row starts false.
        /// </summary>
        public bool E11POZ { get; set; }

        public DateTime? E12D { get; set; }

        public string E12P { get; set; }

        public string E12P2 { get; set; }

        public string E12V { get; set; }
    }
}
