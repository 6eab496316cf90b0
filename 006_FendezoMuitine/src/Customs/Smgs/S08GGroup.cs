/*
 * Document group of three string items, S08G1 to S08G3, numbered from one and built in the
 * constructor.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S08GGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S08GGroup() : this(null)
        {
        }

        public S08GGroup(IDocument parent) : base(parent)
        {
            // Each item is handed this group and, through nameof, its own property name.
            S08G1 = new DocumentItem<string>(this, nameof(S08G1));
            S08G2 = new DocumentItem<string>(this, nameof(S08G2));
            S08G3 = new DocumentItem<string>(this, nameof(S08G3));
        }

        public DocumentItem<string> S08G1 { get; }

        public DocumentItem<string> S08G2 { get; }

        public DocumentItem<string> S08G3 { get; }
    }
}
