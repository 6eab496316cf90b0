/*
 * A document group holding one text item, invalidationReason, which both constructors create, with
 * or without a parent document.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class InvalidationGroup : DocumentGroup
    {
        public InvalidationGroup()
        {
            CreateItems();
        }

        public InvalidationGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            invalidationReason = new DocumentItem<string>(this, nameof(invalidationReason));
        }

        public DocumentItem<string> invalidationReason { get; private set; }
    }
}
