/*
 * Flat entity row that holds a saved document as plain columns: a string key, the DATA date, an
 * int type, eight C05P_D columns, the header scalars, the C00 to C04 columns, and then one column
 * per item of the C13 to CX6 groups, with the same name and type. It satisfies
 * IDocumentDateNameHolder by naming the DATA property.
 */
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.Cmr
{
    /// <summary>
    /// The CMR archive: one row a document, a column for each box (see DocumentRowMapper), plus
    /// what the archive list shows.
    /// </summary>
    [Record(Favorites = true)]
    public class cmr_arc1 : OrmEntityRow, IDocumentDateNameHolder
    {
        /// <summary>
        /// nameof keeps the returned string equal to the DATA property's name, even after a rename.
        /// </summary>
        public string DocumentDateName => nameof(DATA);

        /// <summary>
        /// DataAnnotations [Key] makes this string the primary key, so two documents need different
        /// SPEC_KODAS values to be separate rows.
        /// </summary>
        [Key]
        public string SPEC_KODAS { get; set; }

        /// <summary>
        /// When the document was saved.
        /// </summary>
        public DateTime? DATA { get; set; }

        /// <summary>
        /// This is an int while CmrHeader.CmrType is CmrDocumentType; a non-nullable int defaults
        /// to 0, which is ExciseContract's value.
        /// </summary>
        public int CmrType { get; set; }

        /// <summary>
        /// Eight numbered columns, while CmrAddDocument holds a single C05P_D item, so the names do
        /// not match one for one.
        /// </summary>
        public string C05P_D1 { get; set; }

        public string C05P_D2 { get; set; }

        public string C05P_D3 { get; set; }

        public string C05P_D4 { get; set; }

        public string C05P_D5 { get; set; }

        public string C05P_D6 { get; set; }

        public string C05P_D7 { get; set; }

        public string C05P_D8 { get; set; }

        /// <summary>
        /// Cmr_Nr, KlaustiBlanko and QRcode share names and types with the CmrHeader items;
        /// KlaustiBlanko is a non-nullable bool, so a row always holds true or false.
        /// </summary>
        public string Cmr_Nr { get; set; }

        public bool KlaustiBlanko { get; set; }

        public string QRcode { get; set; }

        public string C00_1 { get; set; }

        public string C00_2 { get; set; }

        public string C00_3 { get; set; }

        public string C00_11 { get; set; }

        public string C00_11_11 { get; set; }

        public string C00_11_12 { get; set; }

        public string C00_11_41 { get; set; }

        public string C00_11_42 { get; set; }

        public string C00_12 { get; set; }

        public string C00_13 { get; set; }

        public string C00_14_1 { get; set; }

        public string C00_14_2 { get; set; }

        public string C00_14_3 { get; set; }

        public string C00_14_4 { get; set; }

        public string C00_16_1 { get; set; }

        public string C00_16_2 { get; set; }

        public string C00_16_3 { get; set; }

        public string C00_16_4 { get; set; }

        public string C00_16_5 { get; set; }

        /// <summary>
        /// These are string columns whose names equal CmrHeader group properties, not item names.
        /// </summary>
        public string C01 { get; set; }

        public string C02 { get; set; }

        public string C03 { get; set; }

        public string C13 { get; set; }

        public string C16 { get; set; }

        public string C17 { get; set; }

        public string C01PAP1 { get; set; }

        public string C01PAP2 { get; set; }

        public string C01S { get; set; }

        public string C02S { get; set; }

        /// <summary>
        /// Nullable date columns such as C03D and C04D let a row hold no date.
        /// </summary>
        public DateTime? C03D { get; set; }

        public string C03PAP { get; set; }

        public string C03PAP1 { get; set; }

        public string C03PAP2 { get; set; }

        public DateTime? C04D { get; set; }

        public string C04PAP { get; set; }

        public string C04S { get; set; }

        public string C04V { get; set; }

        /// <summary>
        /// From here on, each column matches a C13 to CX6 group item by name and type, in
        /// CmrHeader's group order; an item added to a group adds no column here.
        /// </summary>
        public string C13P_V0 { get; set; }

        public string C13P_V1 { get; set; }

        public string C13P_V2 { get; set; }

        public string C14 { get; set; }

        public string C14PAP { get; set; }

        public string C15A_S1 { get; set; }

        public string C15A_S2 { get; set; }

        public string C15A_S3 { get; set; }

        public string C16A1 { get; set; }

        public string C16A2 { get; set; }

        public string C16P1 { get; set; }

        public string C16P2 { get; set; }

        public string C16S { get; set; }

        public string C17A1 { get; set; }

        public string C17A2 { get; set; }

        public string C17P1 { get; set; }

        public string C17P2 { get; set; }

        public string C17S { get; set; }

        public string C18V_S1 { get; set; }

        public string C18V_S2 { get; set; }

        public string C18V_S3 { get; set; }

        public string C18V_S4 { get; set; }

        public string C18V_S5 { get; set; }

        public string C20Y_S1 { get; set; }

        public string C20Y_S2 { get; set; }

        public string C20Y_S3 { get; set; }

        public string C20Y_S4 { get; set; }

        /// <summary>
        /// DateTime? matches the nullable C21D item in C21Group.
        /// </summary>
        public DateTime? C21D { get; set; }

        public string C21S { get; set; }

        public string C22MIN1 { get; set; }

        public string C22MIN2 { get; set; }

        public string C22VAL1 { get; set; }

        public string C22VAL2 { get; set; }

        public string C22_S1 { get; set; }

        public string C22_S2 { get; set; }

        public string C23KL { get; set; }

        public string C23KLD { get; set; }

        public string C23V1 { get; set; }

        public string C23V2 { get; set; }

        public string C24_S1 { get; set; }

        public string C24_S2 { get; set; }

        public string C25R1 { get; set; }

        public string C25R2 { get; set; }

        public string C25R3 { get; set; }

        public string C25R4 { get; set; }

        public string C26M1 { get; set; }

        public string C26M2 { get; set; }

        public string C26M3 { get; set; }

        public string C26M4 { get; set; }

        public string C9AKL { get; set; }

        public string C9ARA { get; set; }

        public string C9ASK { get; set; }

        public string C9ASUT { get; set; }

        public DateTime? CX0D { get; set; }

        public string CX1V1 { get; set; }

        public string CX1V2 { get; set; }

        public string CX2S1 { get; set; }

        public string CX2S2 { get; set; }

        public string CX2S3 { get; set; }

        /// <summary>
        /// The twelve CX4 columns follow CX4Group's items in the same order.
        /// </summary>
        public string CX4D1 { get; set; }

        public string CX4D2 { get; set; }

        public string CX4D3 { get; set; }

        public string CX4PAP { get; set; }

        public string CX4PAP1 { get; set; }

        public string CX4_1 { get; set; }

        public string CX4_2 { get; set; }

        public string CX4_3 { get; set; }

        public string CX4_4 { get; set; }

        public string CX4_5 { get; set; }

        public string CX4_6 { get; set; }

        public string CX4_7 { get; set; }

        public string CX5X { get; set; }

        public string CX5X1 { get; set; }

        public string CX6S1 { get; set; }

        public string CX6S2 { get; set; }

        public string CX6S3 { get; set; }
    }
}
