/*
 * Holds six string items, T00OF1 to T00OF6, created in the constructor with this group as their
 * parent and named after their properties.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T00Group : DocumentGroup
    {
        /// <summary>
        /// Chains to the parent constructor with a null parent; the other groups in this folder use
        /// the same constructor pair.
        /// </summary>
        public T00Group() : this(null)
        {
        }

        public T00Group(IDocument parent) : base(parent)
        {
            T00OF1 = new DocumentItem<string>(this, nameof(T00OF1));
            T00OF2 = new DocumentItem<string>(this, nameof(T00OF2));
            T00OF3 = new DocumentItem<string>(this, nameof(T00OF3));
            T00OF4 = new DocumentItem<string>(this, nameof(T00OF4));
            T00OF5 = new DocumentItem<string>(this, nameof(T00OF5));
            T00OF6 = new DocumentItem<string>(this, nameof(T00OF6));
        }

        public DocumentItem<string> T00OF1 { get; }

        public DocumentItem<string> T00OF2 { get; }

        public DocumentItem<string> T00OF3 { get; }

        public DocumentItem<string> T00OF4 { get; }

        public DocumentItem<string> T00OF5 { get; }

        public DocumentItem<string> T00OF6 { get; }
    }
}
