/*
 * Builds one TIR goods entry from four single-item groups, T09, T10, T11 and T16, each created
 * with this good as parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirGood : DocumentGroup
    {
        public TirGood() : this(null)
        {
        }

        public TirGood(IDocument parent) : base(parent)
        {
            T09 = new T09Group(this);
            T10 = new T10Group(this);
            T11 = new T11Group(this);
            T16 = new T16Group(this);
        }

        public T09Group T09 { get; }

        public T10Group T10 { get; }

        public T11Group T11 { get; }

        public T16Group T16 { get; }
    }
}
