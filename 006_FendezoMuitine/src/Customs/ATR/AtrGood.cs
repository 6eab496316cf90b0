/*
 * Builds one goods entry from three child groups, A09, A10 and A11, each given this object as
 * parent so their items sit under the good.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrGood : DocumentGroup
    {
        public AtrGood() : this(null)
        {
        }

        public AtrGood(IDocument parent) : base(parent)
        {
            A09 = new A09Group(this);
            A10 = new A10Group(this);
            A11 = new A11Group(this);
        }

        public A09Group A09 { get; }

        public A10Group A10 { get; }

        public A11Group A11 { get; }
    }
}
