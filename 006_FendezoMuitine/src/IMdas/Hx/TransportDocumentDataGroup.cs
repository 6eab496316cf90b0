/*
 * Groups a transport document's reference number and its type with a CustomsData list of
 * ManifestItemCustomsDataGroup rows. The type is a reference into the doknumer classification.
 * ManifestItemGroup reads referenceNumber as its TransportDocumentReference.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class TransportDocumentDataGroup : DocumentGroup
    {
        public TransportDocumentDataGroup()
        {
            CreateItems();
        }

        public TransportDocumentDataGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            referenceNumber = new DocumentItem<string>(this, nameof(referenceNumber));
            type = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Dokumentai.doknumer), "kodas", this, nameof(type));
            // The list gets this group as parent and the name "CustomsData", taken from the
            // property name.
            CustomsData = new HxDocumentListItemList<ManifestItemCustomsDataGroup>(this, nameof(CustomsData));
        }

        public DocumentItem<string> referenceNumber { get; private set; }

        public DocumentReferenceItem<string> type { get; private set; }

        public HxDocumentListItemList<ManifestItemCustomsDataGroup> CustomsData { get; private set; }
    }
}
