/*
 * Holds four string items, T02M1 to T02M4, each built once in the constructor with this group as
 * parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T02Group : DocumentGroup
    {
        public T02Group() : this(null)
        {
        }

        /// <summary>
        /// Each item's name comes from nameof, so it always equals the property name.
        /// </summary>
        public T02Group(IDocument parent) : base(parent)
        {
            T02M1 = new DocumentItem<string>(this, nameof(T02M1));
            T02M2 = new DocumentItem<string>(this, nameof(T02M2));
            T02M3 = new DocumentItem<string>(this, nameof(T02M3));
            T02M4 = new DocumentItem<string>(this, nameof(T02M4));
        }

        public DocumentItem<string> T02M1 { get; }

        public DocumentItem<string> T02M2 { get; }

        public DocumentItem<string> T02M3 { get; }

        public DocumentItem<string> T02M4 { get; }
    }
}
