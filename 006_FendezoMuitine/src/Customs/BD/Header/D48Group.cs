/*
 * Holds six items: the text items AccessCode and D48N; D48P, built with mokgaran and kodas; the
 * decimal D48S; the flag D48SAR; and D48GuaranteeList, a DocumentCollection of Guarantee entries.
 * Both constructors create the same items, with this group as owner.
 */
using Fendezo.Muitine.Basic.Classification.GarantijuTipai;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D48Group : BdDocumentGroup
    {
        public D48Group()
        {
            AccessCode = new DocumentItem<string>(this, nameof(AccessCode));
            D48N = new DocumentItem<string>(this, nameof(D48N));
            D48P = new DocumentReferenceItem<string>(typeof(mokgaran), "kodas", this, nameof(D48P));
            D48S = new DocumentItem<decimal>(this, nameof(D48S));
            D48SAR = new DocumentItem<bool>(this, nameof(D48SAR));
            D48GuaranteeList = new DocumentCollection<Guarantee>(this, nameof(D48GuaranteeList));
        }

        public D48Group(IDocument parent) : base(parent)
        {
            AccessCode = new DocumentItem<string>(this, nameof(AccessCode));
            D48N = new DocumentItem<string>(this, nameof(D48N));
            D48P = new DocumentReferenceItem<string>(typeof(mokgaran), "kodas", this, nameof(D48P));
            // D48SAR is spelled in capitals, unlike the Sar items of other groups; its name string
            // comes from nameof, so renaming the property also renames the item.
            D48S = new DocumentItem<decimal>(this, nameof(D48S));
            D48SAR = new DocumentItem<bool>(this, nameof(D48SAR));
            D48GuaranteeList = new DocumentCollection<Guarantee>(this, nameof(D48GuaranteeList));
        }

        public DocumentItem<string> AccessCode { get; }

        public DocumentItem<string> D48N { get; }

        public DocumentReferenceItem<string> D48P { get; }

        public DocumentItem<decimal> D48S { get; }

        public DocumentItem<bool> D48SAR { get; }

        public DocumentCollection<Guarantee> D48GuaranteeList { get; }
    }
}
