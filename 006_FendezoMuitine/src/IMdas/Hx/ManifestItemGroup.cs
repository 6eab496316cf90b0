/*
 * A list row for one manifest item: its number, gross mass, description, packaging, shipping
 * marks, harmonised system subheading code and a nested transport document group. Unlike in
 * ManifestItemCustomsDataGroup, the plain properties here are read-only. Each returns the current
 * Value of its item at the moment it is read.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ManifestItemGroup : HxDocumentListItem
    {
        public ManifestItemGroup()
        {
            CreateItems();
        }

        public ManifestItemGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            manifestItemNumber = new DocumentItem<int>(this, nameof(manifestItemNumber));
            grossMass = new DocumentItem<decimal>(this, nameof(grossMass));
            descriptionOfGoods = new DocumentItem<string>(this, nameof(descriptionOfGoods));
            // The package type is a reference item keyed by "kodas" in the pakuot classification,
            // the same as in PackagingGroup.
            typeOfPackages = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Pakuotes.pakuot), "kodas", this, nameof(typeOfPackages));
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
            shippingMarks = new DocumentItem<string>(this, nameof(shippingMarks));
            harmonisedSystemSubheadingCode = new DocumentItem<string>(this, nameof(harmonisedSystemSubheadingCode));
            // Both constructors create this with the row as its parent, so
            // TransportDocumentReference can read through it without a null check.
            TransportDocumentData = new TransportDocumentDataGroup(this);
        }

        public DocumentItem<int> manifestItemNumber { get; private set; }

        public DocumentItem<decimal> grossMass { get; private set; }

        public DocumentItem<string> descriptionOfGoods { get; private set; }

        public DocumentReferenceItem<string> typeOfPackages { get; private set; }

        public DocumentItem<int> numberOfPackages { get; private set; }

        public DocumentItem<string> shippingMarks { get; private set; }

        public DocumentItem<string> harmonisedSystemSubheadingCode { get; private set; }

        public TransportDocumentDataGroup TransportDocumentData { get; private set; }

        /// <summary>
        /// Reads through the nested group: this is the transport document's referenceNumber, not a
        /// field of this row.
        /// </summary>
        public string TransportDocumentReference => TransportDocumentData.referenceNumber.Value;

        public decimal GrossMass => grossMass.Value;

        public string DescriptionOfGoods => descriptionOfGoods.Value;

        public string TypeOfPackages => typeOfPackages.Value;

        public int NumberOfPackages => numberOfPackages.Value;

        public string ShippingMarks => shippingMarks.Value;

        public string HarmonisedSystemSubheadingCode => harmonisedSystemSubheadingCode.Value;
    }
}
