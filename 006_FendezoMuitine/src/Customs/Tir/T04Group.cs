/*
 * Extends CompanyData with one extra string item, T04S, created after the base constructor has
 * run, with this group as parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T04Group : CompanyData
    {
        public T04Group() : this(null)
        {
        }

        public T04Group(IDocument parent) : base(parent)
        {
            T04S = new DocumentItem<string>(this, nameof(T04S));
        }

        public DocumentItem<string> T04S { get; }
    }
}
