/*
 * Gets its persistence from OrmEntityRow and is marked Record(Favorites = true). Buyer and seller
 * data sit in two parallel column sets with the Buyer_ and Seller_ prefixes, and
 * IDocumentDateNameHolder names SYS_DAT as the row's document date.
 */
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.APS
{
    /// <summary>
    /// The APS archive: one row a document, a column for each box (see DocumentRowMapper), plus
    /// what the archive list shows.
    /// </summary>
    [Record(Favorites = true)]
    public class paz_arc1 : OrmEntityRow, IDocumentDateNameHolder
    {
        /// <summary>
        /// Returns the property name through nameof, so the text stays SYS_DAT in step with any
        /// rename of that property.
        /// </summary>
        public string DocumentDateName => nameof(SYS_DAT);

        /// <summary>
        /// A text key with no DatabaseGenerated marking, unlike the identity ATR_ID of atr_arc1.
        /// </summary>
        [Key]
        public string CDOKID { get; set; }

        /// <summary>
        /// When the document was saved.
        /// </summary>
        public DateTime? SYS_DAT { get; set; }

        public string AdditionalInformation { get; set; }

        /// <summary>
        /// Bool columns such as Bank, Brakes, Gas and Lighting are not nullable, so a box that was
        /// never set holds false, not an empty value.
        /// </summary>
        public bool Bank { get; set; }

        public bool Brakes { get; set; }

        /// <summary>
        /// Each address comes as a pair, Buyer_Address1 and Buyer_Address1Plain; the same pairing
        /// holds for Address2 and on the seller side.
        /// </summary>
        public string Buyer_Address1 { get; set; }

        public string Buyer_Address1Plain { get; set; }

        public string Buyer_Address2 { get; set; }

        public string Buyer_Address2Plain { get; set; }

        public string Buyer_City { get; set; }

        public string Buyer_Contact { get; set; }

        public string Buyer_DeclarantCertificate { get; set; }

        public string Buyer_DeclarantType { get; set; }

        public string Buyer_EMailAddress { get; set; }

        public string Buyer_Notes { get; set; }

        public string Buyer_PhoneNumber { get; set; }

        public string Buyer_SequenceNo { get; set; }

        public string Buyer_Street { get; set; }

        public string Buyer_Title1 { get; set; }

        public string Buyer_Title2 { get; set; }

        public string Buyer_UserCode { get; set; }

        public string Buyer_Zip { get; set; }

        public string Buyer_CompanyCode { get; set; }

        public string Buyer_EoriNo { get; set; }

        public string Buyer_Ioss { get; set; }

        public string Buyer_VatCode { get; set; }

        public string Buyer_Country { get; set; }

        public string Buyer_AeoCode { get; set; }

        public string Buyer_EoriNoReference { get; set; }

        public bool Buyer_IsList { get; set; }

        public string Color { get; set; }

        public DateTime? Date { get; set; }

        public string Disadvantages { get; set; }

        public string EmailBuyer { get; set; }

        public string EmailSeller { get; set; }

        public string Financier { get; set; }

        public bool Gas { get; set; }

        public string IdentificationNr { get; set; }

        public bool InCash { get; set; }

        /// <summary>
        /// IsValid and NotValid are two separate columns; nothing in this class keeps them
        /// opposite, so both can be true or both false.
        /// </summary>
        public bool IsValid { get; set; }

        public bool Lighting { get; set; }

        public string Manager { get; set; }

        public string Mark { get; set; }

        /// <summary>
        /// Mass, Mileage, Power, Volume and Year are text columns, not numeric ones, so code that
        /// needs numbers from them must parse them itself.
        /// </summary>
        public string Mass { get; set; }

        public string Mileage { get; set; }

        public bool NotValid { get; set; }

        public string NotesSeries { get; set; }

        public string Number { get; set; }

        public string PhoneBuyer { get; set; }

        public string PhoneSeller { get; set; }

        public string Power { get; set; }

        public string RegNr { get; set; }

        public bool Safety { get; set; }

        public string Sdk { get; set; }

        /// <summary>
        /// The seller columns mirror the buyer columns field for field and in the same order;
        /// adding a field to one side alone breaks that symmetry.
        /// </summary>
        public string Seller_Address1 { get; set; }

        public string Seller_Address1Plain { get; set; }

        public string Seller_Address2 { get; set; }

        public string Seller_Address2Plain { get; set; }

        public string Seller_City { get; set; }

        public string Seller_Contact { get; set; }

        public string Seller_DeclarantCertificate { get; set; }

        public string Seller_DeclarantType { get; set; }

        public string Seller_EMailAddress { get; set; }

        public string Seller_Notes { get; set; }

        public string Seller_PhoneNumber { get; set; }

        public string Seller_SequenceNo { get; set; }

        public string Seller_Street { get; set; }

        public string Seller_Title1 { get; set; }

        public string Seller_Title2 { get; set; }

        public string Seller_UserCode { get; set; }

        public string Seller_Zip { get; set; }

        public string Seller_CompanyCode { get; set; }

        public string Seller_EoriNo { get; set; }

        public string Seller_Ioss { get; set; }

        public string Seller_VatCode { get; set; }

        public string Seller_Country { get; set; }

        public string Seller_AeoCode { get; set; }

        public string Seller_EoriNoReference { get; set; }

        public bool Seller_IsList { get; set; }

        public string SeriesNumber { get; set; }

        public bool Steering { get; set; }

        /// <summary>
        /// Submitted documents get two fixed columns, SubmittedDocument and SubmittedDocument2,
        /// with no list behind them, so a third one would need a new column.
        /// </summary>
        public string SubmittedDocument { get; set; }

        public string SubmittedDocument2 { get; set; }

        public string Trader { get; set; }

        public string TransportDocument { get; set; }

        /// <summary>
        /// Not nullable: a row with no valuation holds 0, while Date and SYS_DAT can stay null.
        /// </summary>
        public decimal Valuation { get; set; }

        public string Volume { get; set; }

        public string Year { get; set; }
    }
}
