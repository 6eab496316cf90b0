/*
 * Holds a block of declaration header fields as document items: a flag, four text values, two
 * references and a list of Guarantee entries. The parameterless constructor passes null to the
 * parent-taking one. That constructor creates every item once, binds it to this group and names it
 * after its property.
 */
using Fendezo.Muitine.Basic.Classification.GarantijuTipai;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D52Group : BdDocumentGroup
    {
        public D52Group() : this(null)
        {
        }

        public D52Group(IDocument parent) : base(parent)
        {
            D52SAR = new DocumentItem<bool>(this, nameof(D52SAR));
            D52G = new DocumentItem<string>(this, nameof(D52G));
            D52N = new DocumentItem<string>(this, nameof(D52N));
            D52NC_PK = new DocumentItem<string>(this, nameof(D52NC_PK));
            D52NC_RN = new DocumentItem<string>(this, nameof(D52NC_RN));
            // D52P is tied to the mokgaran classifier by its kodas column. D52S is given no
            // classifier type and no key column.
            D52P = new DocumentReferenceItem<string>(typeof(mokgaran), "kodas", this, nameof(D52P));
            D52S = new DocumentReferenceItem<string>(null, null, this, nameof(D52S));
            D52GuaranteeList = new DocumentCollection<Guarantee>(this, nameof(D52GuaranteeList));
        }

        public DocumentItem<string> D52G { get; }

        public DocumentItem<string> D52N { get; }

        public DocumentItem<string> D52NC_PK { get; }

        public DocumentItem<string> D52NC_RN { get; }

        public DocumentReferenceItem<string> D52P { get; }

        public DocumentReferenceItem<string> D52S { get; }

        public DocumentCollection<Guarantee> D52GuaranteeList { get; }

        public DocumentItem<bool> D52SAR { get; }
    }
}
