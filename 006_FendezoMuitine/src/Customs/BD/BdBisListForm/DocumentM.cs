/*
 * Wraps a goods list item as a code and value pair: Code passes through to CodeReference, a
 * reference item with a null type and field, and Value passes through to the inherited PrPap_N03.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class DocumentM : BDGoodListItem
    {
        /// <summary>
        /// This constructor does not chain to the parent one, so CodeReference is created in both.
        /// </summary>
        public DocumentM()
        {
            CodeReference = new DocumentReferenceItem<string>(null, null, this, nameof(CodeReference));
        }

        public DocumentM(IDocument parent) : base(parent)
        {
            CodeReference = new DocumentReferenceItem<string>(null, null, this, nameof(CodeReference));
        }

        public DocumentReferenceItem<string> CodeReference { get; }

        public string Code
        {
            get { return CodeReference.Value; }
            set { CodeReference.Value = value; }
        }

        public int Value
        {
            get { return PrPap_N03.Value; }
            set { PrPap_N03.Value = value; }
        }
    }
}
