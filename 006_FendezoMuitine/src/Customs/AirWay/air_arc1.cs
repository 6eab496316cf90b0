/*
 * Maps the air waybill archive table to a row class: an identity key, a nullable save date that
 * serves as the document date, and flat columns for every box, including three party blocks with
 * an identical set of address and registration fields and columns prefixed by their group name.
 * The row holds data only; it reports its date column by name through IDocumentDateNameHolder, and
 * that lookup is its only logic.
 */
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.AirWay
{
    /// <summary>
    /// The air waybill archive: one row a document, a column for each box (see DocumentRowMapper), plus
    /// what the archive list shows.
    /// </summary>
    [Record(Favorites = true)]
    public class air_arc1 : OrmEntityRow, IDocumentDateNameHolder
    {
        /// <summary>
        /// Returns the property name, not its value; nameof keeps it in step if SYS_DAT is renamed,
        /// where a string literal would point at a column that no longer exists.
        /// </summary>
        public string DocumentDateName => nameof(SYS_DAT);

        /// <summary>
        /// The identity option makes the database pick AIR_ID on insert, so the value 0 on a new,
        /// unsaved row is not its stored key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int AIR_ID { get; set; }

        /// <summary>
        /// When the document was saved.
        /// </summary>
        public DateTime? SYS_DAT { get; set; }

        public string AIR_NR { get; set; }

        public string AWIFULL { get; set; }

        public string GAVPAVFULL { get; set; }

        public string SNTPAVFULL { get; set; }

        public string VEZPAVFULL { get; set; }

        public string Air_Nr1 { get; set; }

        public string Air_Nr2 { get; set; }

        public string Air_Nr3 { get; set; }

        /// <summary>
        /// The AwiPav_ block is one party's full record; the GavPav_ and SntPav_ blocks below
        /// repeat the same field names in the same order, so a column added to one block is absent
        /// from the others unless it is added there too.
        /// </summary>
        public string AwiPav_Address1 { get; set; }

        /// <summary>
        /// Each AddressN column is paired with an AddressNPlain column, so both forms of each
        /// address line are stored side by side.
        /// </summary>
        public string AwiPav_Address1Plain { get; set; }

        public string AwiPav_Address2 { get; set; }

        public string AwiPav_Address2Plain { get; set; }

        public string AwiPav_City { get; set; }

        public string AwiPav_Contact { get; set; }

        public string AwiPav_DeclarantCertificate { get; set; }

        public string AwiPav_DeclarantType { get; set; }

        public string AwiPav_EMailAddress { get; set; }

        public string AwiPav_Notes { get; set; }

        public string AwiPav_PhoneNumber { get; set; }

        public string AwiPav_SequenceNo { get; set; }

        public string AwiPav_Street { get; set; }

        public string AwiPav_Title1 { get; set; }

        public string AwiPav_Title2 { get; set; }

        public string AwiPav_UserCode { get; set; }

        public string AwiPav_Zip { get; set; }

        public string AwiPav_CompanyCode { get; set; }

        public string AwiPav_EoriNo { get; set; }

        public string AwiPav_Ioss { get; set; }

        public string AwiPav_VatCode { get; set; }

        public string AwiPav_Country { get; set; }

        public string AwiPav_AeoCode { get; set; }

        public string AwiPav_EoriNoReference { get; set; }

        /// <summary>
        /// AwiPav_IsList is a non-nullable bool, so an absent value reads as false; the same holds
        /// for GavPav_IsList and SntPav_IsList.
        /// </summary>
        public bool AwiPav_IsList { get; set; }

        public string Carr_Val { get; set; }

        /// <summary>
        /// The decimal amount columns are not nullable, so an empty box is stored as 0 and cannot
        /// be told apart from a real zero.
        /// </summary>
        public decimal Ccc_Dcur { get; set; }

        public decimal Ccon_Rat { get; set; }

        public decimal Cha_Dest { get; set; }

        public decimal Col { get; set; }

        public decimal Col_Tage { get; set; }

        public decimal Col_Tax { get; set; }

        public decimal Col_Tcar { get; set; }

        public decimal Col_Val { get; set; }

        /// <summary>
        /// Col_Wei is a string while the other Col_ columns are decimals; Pre_Wei repeats this
        /// layout in the Pre_ set.
        /// </summary>
        public string Col_Wei { get; set; }

        public string Cust_Val { get; set; }

        public string Draudim { get; set; }

        /// <summary>
        /// Dt_Carr is nullable like SYS_DAT, so a date left blank is stored as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? Dt_Carr { get; set; }

        public string Fl_Dt1 { get; set; }

        public string Fl_Dt2 { get; set; }

        public string GavPav_Address1 { get; set; }

        public string GavPav_Address1Plain { get; set; }

        public string GavPav_Address2 { get; set; }

        public string GavPav_Address2Plain { get; set; }

        public string GavPav_City { get; set; }

        public string GavPav_Contact { get; set; }

        public string GavPav_DeclarantCertificate { get; set; }

        public string GavPav_DeclarantType { get; set; }

        public string GavPav_EMailAddress { get; set; }

        public string GavPav_Notes { get; set; }

        public string GavPav_PhoneNumber { get; set; }

        public string GavPav_SequenceNo { get; set; }

        public string GavPav_Street { get; set; }

        public string GavPav_Title1 { get; set; }

        public string GavPav_Title2 { get; set; }

        public string GavPav_UserCode { get; set; }

        public string GavPav_Zip { get; set; }

        public string GavPav_CompanyCode { get; set; }

        public string GavPav_EoriNo { get; set; }

        public string GavPav_Ioss { get; set; }

        public string GavPav_VatCode { get; set; }

        public string GavPav_Country { get; set; }

        public string GavPav_AeoCode { get; set; }

        public string GavPav_EoriNoReference { get; set; }

        public bool GavPav_IsList { get; set; }

        public string Gav_Snum { get; set; }

        public string Hnd_Sci { get; set; }

        public string Isv_By2 { get; set; }

        public string Isv_By3 { get; set; }

        public string Isv_To1 { get; set; }

        public string Isv_To2 { get; set; }

        public string Isv_To3 { get; set; }

        public string Isv_Uost { get; set; }

        public string Pask_Uos { get; set; }

        public string Pirm_Vez { get; set; }

        public string Pl_Carr { get; set; }

        /// <summary>
        /// The Pre_ columns mirror the Col_ columns one for one: Pre, Pre_Tage, Pre_Tax, Pre_Tcar
        /// and Pre_Val are decimals, and Pre_Wei is text.
        /// </summary>
        public decimal Pre { get; set; }

        public decimal Pre_Tage { get; set; }

        public decimal Pre_Tax { get; set; }

        public decimal Pre_Tcar { get; set; }

        public decimal Pre_Val { get; set; }

        public string Pre_Wei { get; set; }

        public string Sig_Carr { get; set; }

        public string Sig_Ship { get; set; }

        public string SntPav_Address1 { get; set; }

        public string SntPav_Address1Plain { get; set; }

        public string SntPav_Address2 { get; set; }

        public string SntPav_Address2Plain { get; set; }

        public string SntPav_City { get; set; }

        public string SntPav_Contact { get; set; }

        public string SntPav_DeclarantCertificate { get; set; }

        public string SntPav_DeclarantType { get; set; }

        public string SntPav_EMailAddress { get; set; }

        public string SntPav_Notes { get; set; }

        public string SntPav_PhoneNumber { get; set; }

        public string SntPav_SequenceNo { get; set; }

        public string SntPav_Street { get; set; }

        public string SntPav_Title1 { get; set; }

        public string SntPav_Title2 { get; set; }

        public string SntPav_UserCode { get; set; }

        public string SntPav_Zip { get; set; }

        public string SntPav_CompanyCode { get; set; }

        public string SntPav_EoriNo { get; set; }

        public string SntPav_Ioss { get; set; }

        public string SntPav_VatCode { get; set; }

        public string SntPav_Country { get; set; }

        public string SntPav_AeoCode { get; set; }

        public string SntPav_EoriNoReference { get; set; }

        public bool SntPav_IsList { get; set; }

        public string Snt_Snum { get; set; }

        public decimal Tot_Clch { get; set; }

        public decimal Tot_Col { get; set; }

        public decimal Tot_Prec { get; set; }

        /// <summary>
        /// The Val_ columns are non-nullable ints, so unset values read as 0.
        /// </summary>
        public int Val_01 { get; set; }

        public int Val_011 { get; set; }

        public int Val_012 { get; set; }

        public int Val_02 { get; set; }

        public int Val_021 { get; set; }

        public int Val_022 { get; set; }

        public string Vez_Akod { get; set; }

        public string Vez_Snum { get; set; }

        /// <summary>
        /// Group columns are named prefix, underscore, item name: HndInfGroup's item Hnd_Inf1 sits
        /// in HndInf_Hnd_Inf1, and OthChaGroup's Oth_Cha1 in OthCha_Oth_Cha1.
        /// </summary>
        public string AccInf_Acc_Inf1 { get; set; }

        public string AccInf_Acc_Inf2 { get; set; }

        public string AccInf_Acc_Inf3 { get; set; }

        public string AccInf_Acc_Inf4 { get; set; }

        public string AccInf_Acc_Inf5 { get; set; }

        public string HndInf_Hnd_Inf1 { get; set; }

        public string HndInf_Hnd_Inf2 { get; set; }

        public string HndInf_Hnd_Inf3 { get; set; }

        public string HndInf_Hnd_Inf4 { get; set; }

        public string OthCha_Oth_Cha1 { get; set; }

        public string OthCha_Oth_Cha2 { get; set; }

        public string OthCha_Oth_Cha3 { get; set; }

        public string OthCha_Oth_Cha4 { get; set; }

        /// <summary>
        /// VezPav1 and VezPav2 carry the item names of VezPavGroup without a group prefix, unlike
        /// the AccInf_, HndInf_ and OthCha_ columns.
        /// </summary>
        public string VezPav1 { get; set; }

        public string VezPav2 { get; set; }

        public string ValKod { get; set; }

        public string ChgsKod { get; set; }
    }
}
