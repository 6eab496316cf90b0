/*
 * Holds the same four bank items as D02 and D14Group, but as a plain BdDocumentGroup, so it has no
 * inherited company code, country, title or address.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D28Group : BdDocumentGroup
    {
        public D28Group()
        {
            BankAccount = new DocumentItem<string>(this, nameof(BankAccount));
            BankCode = new DocumentItem<string>(this, nameof(BankCode));
            BankTitle1 = new DocumentItem<string>(this, nameof(BankTitle1));
            BankTitle2 = new DocumentItem<string>(this, nameof(BankTitle2));
        }

        public D28Group(IDocument parent) : base(parent)
        {
            // Both constructors create the same items; they do not chain, so any new item must be
            // created in each.
            BankAccount = new DocumentItem<string>(this, nameof(BankAccount));
            BankCode = new DocumentItem<string>(this, nameof(BankCode));
            BankTitle1 = new DocumentItem<string>(this, nameof(BankTitle1));
            BankTitle2 = new DocumentItem<string>(this, nameof(BankTitle2));
        }

        public DocumentItem<string> BankAccount { get; }

        public DocumentItem<string> BankCode { get; }

        public DocumentItem<string> BankTitle1 { get; }

        public DocumentItem<string> BankTitle2 { get; }
    }
}
