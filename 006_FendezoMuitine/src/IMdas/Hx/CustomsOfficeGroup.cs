/*
 * Wraps one customs office reference number, a reference item tied to the postai classification.
 * The declaration and the enquiry procedure each hold their own instance for the actual office of
 * exit.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class CustomsOfficeGroup : DocumentGroup
    {
        public CustomsOfficeGroup()
        {
            CreateItems();
        }

        public CustomsOfficeGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            referenceNumber = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.MuitinesIstaigos.postai), "kodas", this, nameof(referenceNumber));
        }

        public DocumentReferenceItem<string> referenceNumber { get; private set; }
    }
}
