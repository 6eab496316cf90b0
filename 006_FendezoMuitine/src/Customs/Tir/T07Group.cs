/*
 * Holds three string items, T07T1 to T07T3, created in the constructor with this group as their
 * parent and exposed through get-only properties.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T07Group : DocumentGroup
    {
        public T07Group() : this(null)
        {
        }

        public T07Group(IDocument parent) : base(parent)
        {
            T07T1 = new DocumentItem<string>(this, nameof(T07T1));
            T07T2 = new DocumentItem<string>(this, nameof(T07T2));
            T07T3 = new DocumentItem<string>(this, nameof(T07T3));
        }

        public DocumentItem<string> T07T1 { get; }

        public DocumentItem<string> T07T2 { get; }

        public DocumentItem<string> T07T3 { get; }
    }
}
