/*
 * Groups the items of one document header: free-text strings, yes/no flags, a nullable date, a
 * decimal valuation, two CompanyData sub-groups, and a text item computed from the valuation.
 * Every item is created with this group as its parent. Apart from the CompanyData parts, each also
 * takes its property name through nameof, so renaming a property renames its item. ApsDocument
 * creates the group, fills some items from settings on a new document, and copies all of them to
 * and from a row.
 */
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Cmr;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Customs.APS
{
    public class ApsHeader : DocumentGroup
    {
        /// <summary>
        /// Creates the group without a parent document; the other constructor does all the setup.
        /// </summary>
        public ApsHeader() : this(null)
        {
        }

        /// <summary>
        /// Every item below receives this group as its parent.
        /// </summary>
        public ApsHeader(IDocument parent) : base(parent)
        {
            DokId = new DocumentItem<string>(this, nameof(DokId));
            AdditionalInformation = new DocumentItem<string>(this, nameof(AdditionalInformation));
            Bank = new DocumentItem<bool>(this, nameof(Bank));
            Brakes = new DocumentItem<bool>(this, nameof(Brakes));
            // Buyer and Seller are built the same way, with the parent only and no item name.
            Buyer = new CompanyData(this);
            Color = new DocumentItem<string>(this, nameof(Color));
            // Nullable, so a header can have no date.
            Date = new DocumentItem<DateTime?>(this, nameof(Date));
            Disadvantages = new DocumentItem<string>(this, nameof(Disadvantages));
            EmailBuyer = new DocumentItem<string>(this, nameof(EmailBuyer));
            EmailSeller = new DocumentItem<string>(this, nameof(EmailSeller));
            Financier = new DocumentItem<string>(this, nameof(Financier));
            Gas = new DocumentItem<bool>(this, nameof(Gas));
            IdentificationNr = new DocumentItem<string>(this, nameof(IdentificationNr));
            InCash = new DocumentItem<bool>(this, nameof(InCash));
            // IsValid and NotValid are separate flags, and nothing here stops both from being set.
            IsValid = new DocumentItem<bool>(this, nameof(IsValid));
            Lighting = new DocumentItem<bool>(this, nameof(Lighting));
            Manager = new DocumentItem<string>(this, nameof(Manager));
            Mark = new DocumentItem<string>(this, nameof(Mark));
            Mass = new DocumentItem<string>(this, nameof(Mass));
            Mileage = new DocumentItem<string>(this, nameof(Mileage));
            NotValid = new DocumentItem<bool>(this, nameof(NotValid));
            NotesSeries = new DocumentItem<string>(this, nameof(NotesSeries));
            Number = new DocumentItem<string>(this, nameof(Number));
            PhoneBuyer = new DocumentItem<string>(this, nameof(PhoneBuyer));
            PhoneSeller = new DocumentItem<string>(this, nameof(PhoneSeller));
            Power = new DocumentItem<string>(this, nameof(Power));
            // Computed by GetPriceWords from Valuation rather than stored.
            PriceWords = new ComputedDocumentItem<string>(this, nameof(PriceWords), GetPriceWords);
            RegNr = new DocumentItem<string>(this, nameof(RegNr));
            Safety = new DocumentItem<bool>(this, nameof(Safety));
            Sdk = new DocumentItem<string>(this, nameof(Sdk));
            Seller = new CompanyData(this);
            SeriesNumber = new DocumentItem<string>(this, nameof(SeriesNumber));
            Steering = new DocumentItem<bool>(this, nameof(Steering));
            SubmittedDocument = new DocumentItem<string>(this, nameof(SubmittedDocument));
            SubmittedDocument2 = new DocumentItem<string>(this, nameof(SubmittedDocument2));
            Trader = new DocumentItem<string>(this, nameof(Trader));
            TransportDocument = new DocumentItem<string>(this, nameof(TransportDocument));
            Valuation = new DocumentItem<decimal>(this, nameof(Valuation));
            Volume = new DocumentItem<string>(this, nameof(Volume));
            Year = new DocumentItem<string>(this, nameof(Year));
        }

        public DocumentItem<string> AdditionalInformation { get; }

        public DocumentItem<bool> Bank { get; }

        public DocumentItem<bool> Brakes { get; }

        public CompanyData Buyer { get; }

        /// <summary>
        /// The identity of the certificate.
        /// </summary>
        public DocumentItem<string> DokId { get; }

        public DocumentItem<string> Color { get; }

        public DocumentItem<DateTime?> Date { get; }

        public DocumentItem<string> Disadvantages { get; }

        public DocumentItem<string> EmailBuyer { get; }

        public DocumentItem<string> EmailSeller { get; }

        /// <summary>
        /// On a new document, Financier, Manager, Trader and SubmittedDocument take their defaults
        /// from the customs module settings.
        /// </summary>
        public DocumentItem<string> Financier { get; }

        public DocumentItem<bool> Gas { get; }

        public DocumentItem<string> IdentificationNr { get; }

        public DocumentItem<bool> InCash { get; }

        public DocumentItem<bool> IsValid { get; }

        public DocumentItem<bool> Lighting { get; }

        public DocumentItem<string> Manager { get; }

        public DocumentItem<string> Mark { get; }

        public DocumentItem<string> Mass { get; }

        public DocumentItem<string> Mileage { get; }

        public DocumentItem<bool> NotValid { get; }

        /// <summary>
        /// Set from the series in the settings when ApsDocument auto-numbers a new document.
        /// </summary>
        public DocumentItem<string> NotesSeries { get; }

        /// <summary>
        /// Held as text; ApsDocument fills it with the settings counter converted to a string.
        /// </summary>
        public DocumentItem<string> Number { get; }

        public DocumentItem<string> PhoneBuyer { get; }

        public DocumentItem<string> PhoneSeller { get; }

        public DocumentItem<string> Power { get; }

        /// <summary>
        /// The valuation written out in Lithuanian money words.
        /// </summary>
        public ComputedDocumentItem<string> PriceWords { get; }

        public DocumentItem<string> RegNr { get; }

        public DocumentItem<bool> Safety { get; }

        public DocumentItem<string> Sdk { get; }

        public CompanyData Seller { get; }

        public DocumentItem<string> SeriesNumber { get; }

        public DocumentItem<bool> Steering { get; }

        public DocumentItem<string> SubmittedDocument { get; }

        public DocumentItem<string> SubmittedDocument2 { get; }

        public DocumentItem<string> Trader { get; }

        public DocumentItem<string> TransportDocument { get; }

        public DocumentItem<decimal> Valuation { get; }

        public DocumentItem<string> Volume { get; }

        public DocumentItem<string> Year { get; }

        private string GetPriceWords()
        {
            // A valuation of zero or less gives an empty text instead of words.
            if (Valuation.Value <= 0)
                return "";
            // A new generator is obtained from NumberToText on every computation, and the amount
            // is passed in Money mode.
            return NumberToText.Factory("LT").Generate(Valuation.Value, NumberToTextMode.Money, false);
        }
    }
}
