/*
 * One list entry holding a single additional procedure. It is a reference item tied to the proced1
 * classification, owned by this entry beside the sequenceNumber it inherits.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AdditionalProcedureGroup : HxDocumentListItem
    {
        public AdditionalProcedureGroup()
        {
            CreateItems();
        }

        public AdditionalProcedureGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            additionalProcedure = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.ProceduruPozymiai.proced1), "kodas", this, nameof(additionalProcedure));
        }

        public DocumentReferenceItem<string> additionalProcedure { get; private set; }
    }
}
