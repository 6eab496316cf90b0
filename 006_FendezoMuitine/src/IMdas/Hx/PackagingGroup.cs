/*
 * A list row describing one packaging entry. It holds the package type as a reference keyed by
 * "kodas" in the pakuot classification, a package count and shipping marks. Both constructors
 * create the same three items.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class PackagingGroup : HxDocumentListItem
    {
        public PackagingGroup()
        {
            CreateItems();
        }

        public PackagingGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            typeOfPackages = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Pakuotes.pakuot), "kodas", this, nameof(typeOfPackages));
            // An int item, matching numberOfPackages in the manifest groups.
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
            shippingMarks = new DocumentItem<string>(this, nameof(shippingMarks));
        }

        public DocumentReferenceItem<string> typeOfPackages { get; private set; }

        public DocumentItem<int> numberOfPackages { get; private set; }

        public DocumentItem<string> shippingMarks { get; private set; }
    }
}
