/*
 * A goods sub-group with a decimal amount, a unit reference checked against matvien by kodas, two
 * text fields and an additional-units list created empty with the group. Both constructors build
 * the same fields.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Basic.Classification.MatavimoVienetai;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D41Group : BdGoodGroup
    {
        public D41Group()
        {
            D41K = new DocumentItem<decimal>(this, nameof(D41K));
            D41MatVnt = new DocumentReferenceItem<string>(typeof(matvien), "kodas", this, nameof(D41MatVnt));
            D41VP = new DocumentItem<string>(this, nameof(D41VP));
            D41V = new DocumentItem<string>(this, nameof(D41V));
            AdditionalUnits = new AdditionalUnitsList(this, nameof(AdditionalUnits));
        }

        public D41Group(IDocument parent) : base(parent)
        {
            D41K = new DocumentItem<decimal>(this, nameof(D41K));
            D41MatVnt = new DocumentReferenceItem<string>(typeof(matvien), "kodas", this, nameof(D41MatVnt));
            D41VP = new DocumentItem<string>(this, nameof(D41VP));
            D41V = new DocumentItem<string>(this, nameof(D41V));
            AdditionalUnits = new AdditionalUnitsList(this, nameof(AdditionalUnits));
        }

        public DocumentItem<decimal> D41K { get; }

        public DocumentReferenceItem<string> D41MatVnt { get; }

        public DocumentItem<string> D41VP { get; }

        public DocumentItem<string> D41V { get; }

        public AdditionalUnitsList AdditionalUnits { get; }
    }
}
