/*
 * Stores an SMGS note as one flat ORM entity row, keyed by a database-generated SMGS_ID. The box
 * columns carry the same names as SmgsHeader's plain items. Its CompanyData groups S01P and S05P
 * become S01P_ and S05P_ columns, and its other groups become numbered or group_item columns.
 * String columns may be null, while the decimal and bool columns always hold a value and start at
 * 0 or false. IDocumentDateNameHolder is met by naming SYS_DAT as the row's date column, and the
 * Record attribute turns on Favorites for this record type.
 */
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// The SMGS archive: one row a note, a column for each box (the boxes of a group's company as
    /// "group_item"), plus what the archive list shows.
    /// </summary>
    [Record(Favorites = true)]
    public class smgsarc1 : OrmEntityRow, IDocumentDateNameHolder
    {
        /// <summary>
        /// Returns "SYS_DAT" through nameof, so renaming the date property keeps this answer in
        /// step. The column it names is a nullable DateTime, so readers must allow rows with no
        /// date.
        /// </summary>
        public string DocumentDateName => nameof(SYS_DAT);

        /// <summary>
        /// The key is a database-generated identity, so a new row holds 0 until the database
        /// assigns its value on insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int SMGS_ID { get; set; }

        /// <summary>
        /// When the note was saved.
        /// </summary>
        public DateTime? SYS_DAT { get; set; }

        /// <summary>
        /// Name (Title1 and Title2), address (Address1 and Address2) and code of the sender (box 1)
        /// and of the receiver (box 5).
        /// </summary>
        public string S01PFULL { get; set; }

        /// <summary>
        /// Like every column here, these summary columns are plain auto-properties. Whoever fills
        /// the row must set them alongside the item-by-item S01P_ and S05P_ columns below.
        /// </summary>
        public string S01AFULL { get; set; }

        public string S01K { get; set; }

        public string S05PFULL { get; set; }

        public string S05AFULL { get; set; }

        public string S05K { get; set; }

        /// <summary>
        /// The columns named like SmgsHeader's plain items, from S01Nr to S871, share those items'
        /// names and value types.
        /// </summary>
        public string S01Nr { get; set; }

        /// <summary>
        /// Each CompanyData group takes 25 group_item columns here, with a Plain companion beside
        /// Address1 and Address2.
        /// </summary>
        public string S01P_Address1 { get; set; }

        public string S01P_Address1Plain { get; set; }

        public string S01P_Address2 { get; set; }

        public string S01P_Address2Plain { get; set; }

        public string S01P_City { get; set; }

        public string S01P_Contact { get; set; }

        public string S01P_DeclarantCertificate { get; set; }

        public string S01P_DeclarantType { get; set; }

        public string S01P_EMailAddress { get; set; }

        public string S01P_Notes { get; set; }

        public string S01P_PhoneNumber { get; set; }

        public string S01P_SequenceNo { get; set; }

        public string S01P_Street { get; set; }

        public string S01P_Title1 { get; set; }

        public string S01P_Title2 { get; set; }

        public string S01P_UserCode { get; set; }

        public string S01P_Zip { get; set; }

        public string S01P_CompanyCode { get; set; }

        public string S01P_EoriNo { get; set; }

        public string S01P_Ioss { get; set; }

        public string S01P_VatCode { get; set; }

        public string S01P_Country { get; set; }

        public string S01P_AeoCode { get; set; }

        public string S01P_EoriNoReference { get; set; }

        /// <summary>
        /// IsList is the only bool among the company columns and cannot be null, so a row built
        /// without setting it reads false.
        /// </summary>
        public bool S01P_IsList { get; set; }

        public string S02Nr { get; set; }

        public string S05Nr { get; set; }

        /// <summary>
        /// The S05P block repeats the S01P block's 25 columns in the same order, so a new company
        /// field needs a column in both blocks.
        /// </summary>
        public string S05P_Address1 { get; set; }

        public string S05P_Address1Plain { get; set; }

        public string S05P_Address2 { get; set; }

        public string S05P_Address2Plain { get; set; }

        public string S05P_City { get; set; }

        public string S05P_Contact { get; set; }

        public string S05P_DeclarantCertificate { get; set; }

        public string S05P_DeclarantType { get; set; }

        public string S05P_EMailAddress { get; set; }

        public string S05P_Notes { get; set; }

        public string S05P_PhoneNumber { get; set; }

        public string S05P_SequenceNo { get; set; }

        public string S05P_Street { get; set; }

        public string S05P_Title1 { get; set; }

        public string S05P_Title2 { get; set; }

        public string S05P_UserCode { get; set; }

        public string S05P_Zip { get; set; }

        public string S05P_CompanyCode { get; set; }

        public string S05P_EoriNo { get; set; }

        public string S05P_Ioss { get; set; }

        public string S05P_VatCode { get; set; }

        public string S05P_Country { get; set; }

        public string S05P_AeoCode { get; set; }

        public string S05P_EoriNoReference { get; set; }

        public bool S05P_IsList { get; set; }

        public string S08Nr1 { get; set; }

        public string S08Nr2 { get; set; }

        public string S16P { get; set; }

        public string S17P1 { get; set; }

        public string S17P2 { get; set; }

        public string S18R { get; set; }

        public string S19S { get; set; }

        public string S21R1 { get; set; }

        public string S21R2 { get; set; }

        public string S21R3 { get; set; }

        public string S22P1 { get; set; }

        public string S22P2 { get; set; }

        public string S24V { get; set; }

        public string S25Nr1 { get; set; }

        public string S25Nr2 { get; set; }

        public string S25Nr3 { get; set; }

        public string S50Nr { get; set; }

        public string S53NR { get; set; }

        public string S54IKI { get; set; }

        public string S54NUO { get; set; }

        public string S641 { get; set; }

        public string S642 { get; set; }

        public string S651 { get; set; }

        public string S652 { get; set; }

        public string S66 { get; set; }

        public string S67 { get; set; }

        /// <summary>
        /// S78 and S82 are non-nullable decimals, so an unset box reads 0.
        /// </summary>
        public decimal S78 { get; set; }

        public decimal S82 { get; set; }

        public string S871 { get; set; }

        /// <summary>
        /// From here each header sub-group is flattened into columns. Most take the group's name
        /// plus a number, as in S03S1 and S03S2, while S340, S54PM11, S54PM12 and S54PM21 use
        /// group_item names. Some numbering starts at 0: S04P0, S06Z0, S07S0 and S20M0.
        /// </summary>
        public string S03S1 { get; set; }

        public string S03S2 { get; set; }

        public string S04P0 { get; set; }

        public string S04P1 { get; set; }

        public string S04P2 { get; set; }

        public string S04P3 { get; set; }

        public string S04P4 { get; set; }

        public string S04P5 { get; set; }

        public string S06Z0 { get; set; }

        public string S06Z1 { get; set; }

        public string S06Z2 { get; set; }

        public string S06Z3 { get; set; }

        public string S07S0 { get; set; }

        public string S07S1 { get; set; }

        public string S07S2 { get; set; }

        public string S07S3 { get; set; }

        public string S08G1 { get; set; }

        public string S08G2 { get; set; }

        public string S08G3 { get; set; }

        /// <summary>
        /// S14VZ and S15SZ each have a bare first column followed by one with a 2 suffix, with no 1
        /// column between them.
        /// </summary>
        public string S14VZ { get; set; }

        public string S14VZ2 { get; set; }

        public string S15SZ { get; set; }

        public string S15SZ2 { get; set; }

        public string S20M0 { get; set; }

        public string S20M1 { get; set; }

        public string S20M2 { get; set; }

        public string S20M3 { get; set; }

        public string S20M4 { get; set; }

        public string S20M5 { get; set; }

        public string S20M6 { get; set; }

        public string S20M7 { get; set; }

        public string S20M8 { get; set; }

        public string S23D1 { get; set; }

        public string S23D2 { get; set; }

        public string S23D3 { get; set; }

        public string S23D4 { get; set; }

        public string S23D5 { get; set; }

        public string S23D6 { get; set; }

        public string S23D7 { get; set; }

        public string S23D8 { get; set; }

        public string S26Z1 { get; set; }

        public string S26Z2 { get; set; }

        public string S26Z3 { get; set; }

        public string S26Z4 { get; set; }

        public string S27V1 { get; set; }

        public string S27V2 { get; set; }

        public string S27V3 { get; set; }

        public string S27V4 { get; set; }

        public string S27V5 { get; set; }

        public string S28K1 { get; set; }

        public string S28K2 { get; set; }

        public string S28K3 { get; set; }

        public string S28K4 { get; set; }

        public string S28K5 { get; set; }

        public string S29A1 { get; set; }

        public string S29A2 { get; set; }

        public string S29A3 { get; set; }

        public string S29A4 { get; set; }

        public string S29A5 { get; set; }

        public string S30S1 { get; set; }

        public string S30S2 { get; set; }

        public string S30S3 { get; set; }

        public string S30S4 { get; set; }

        public string S30S5 { get; set; }

        public string S31S1 { get; set; }

        public string S31S2 { get; set; }

        public string S31S3 { get; set; }

        public string S31S4 { get; set; }

        public string S31S5 { get; set; }

        public string S340_S33 { get; set; }

        public string S340_S34 { get; set; }

        public string S340_S35 { get; set; }

        public string S340_S36 { get; set; }

        public string S340_S37 { get; set; }

        public string S340_S38 { get; set; }

        public string S340_S39 { get; set; }

        public string S340_S40 { get; set; }

        public string S340_S41 { get; set; }

        public string S340_S42 { get; set; }

        public string S340_S43 { get; set; }

        public string S340_S44 { get; set; }

        public string S45S1 { get; set; }

        public string S45S2 { get; set; }

        public string S45S3 { get; set; }

        public string S45S4 { get; set; }

        public string S45Z1 { get; set; }

        public string S45Z2 { get; set; }

        public string S45Z3 { get; set; }

        public string S45Z4 { get; set; }

        public string S48B1 { get; set; }

        public string S48B2 { get; set; }

        public string S48B3 { get; set; }

        public string S50P1 { get; set; }

        public string S50P2 { get; set; }

        public string S53S1 { get; set; }

        public string S53S2 { get; set; }

        public string S53S3 { get; set; }

        /// <summary>
        /// S54PM11 has a column of its own name plus four group_item columns. S54PM12 and S54PM21
        /// follow the same shape with three and two.
        /// </summary>
        public string S54PM11 { get; set; }

        public string S54PM11_S54PM21 { get; set; }

        public string S54PM11_S54PM22 { get; set; }

        public string S54PM11_S54PM31 { get; set; }

        public string S54PM11_S54PM51 { get; set; }

        public string S54PM12 { get; set; }

        public string S54PM12_S54PM32 { get; set; }

        public string S54PM12_S54PM42 { get; set; }

        public string S54PM12_S54PM52 { get; set; }

        public string S54PM21 { get; set; }

        public string S54PM21_S54PM23 { get; set; }

        public string S54PM21_S54PM41 { get; set; }

        /// <summary>
        /// S6054, S6154, S6254 and S6354 each take three columns, named by appending 1 to 3 to the
        /// group name, as in S60541.
        /// </summary>
        public string S60541 { get; set; }

        public string S60542 { get; set; }

        public string S60543 { get; set; }

        public string S60P1 { get; set; }

        public string S60P2 { get; set; }

        public string S60P3 { get; set; }

        public string S61541 { get; set; }

        public string S61542 { get; set; }

        public string S61543 { get; set; }

        public string S61K1 { get; set; }

        public string S61K2 { get; set; }

        public string S62541 { get; set; }

        public string S62542 { get; set; }

        public string S62543 { get; set; }

        public string S62I1 { get; set; }

        public string S62I2 { get; set; }

        public string S62I3 { get; set; }

        public string S63541 { get; set; }

        public string S63542 { get; set; }

        public string S63543 { get; set; }

        public string S63S1 { get; set; }

        public string S63S2 { get; set; }

        public string S701 { get; set; }

        public string S702 { get; set; }

        /// <summary>
        /// The S74 group's five columns are decimals, unlike the other group columns, so each
        /// starts at 0 on a new row.
        /// </summary>
        public decimal S741 { get; set; }

        public decimal S742 { get; set; }

        public decimal S743 { get; set; }

        public decimal S744 { get; set; }

        public decimal S745 { get; set; }

        /// <summary>
        /// S91Z's nine columns close the row.
        /// </summary>
        public string S91Z1 { get; set; }

        public string S91Z2 { get; set; }

        public string S91Z3 { get; set; }

        public string S91Z4 { get; set; }

        public string S91Z5 { get; set; }

        public string S91Z6 { get; set; }

        public string S91Z7 { get; set; }

        public string S91Z8 { get; set; }

        public string S91Z9 { get; set; }
    }
}
