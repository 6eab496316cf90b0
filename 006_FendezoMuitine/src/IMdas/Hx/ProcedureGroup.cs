/*
 * A document group with two procedure codes, requested and previous. Both are reference items
 * keyed by "kodas" in the same procedu classification. Both constructors create the same two
 * items, with or without a parent document.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ProcedureGroup : DocumentGroup
    {
        public ProcedureGroup()
        {
            CreateItems();
        }

        public ProcedureGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            requestedProcedure = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Proceduros.procedu), "kodas", this, nameof(requestedProcedure));
            previousProcedure = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Proceduros.procedu), "kodas", this, nameof(previousProcedure));
        }

        public DocumentReferenceItem<string> requestedProcedure { get; private set; }

        public DocumentReferenceItem<string> previousProcedure { get; private set; }
    }
}
