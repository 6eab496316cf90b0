/*
 * Extends BdCompany with four bank items and exposes four inherited items under box-style names.
 * Each of the three constructors first runs the matching base constructor and then creates the
 * same bank items, each given this object as owner and its own property name.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D02 : BdCompany
    {
        public D02()
        {
            BankAccount = new DocumentItem<string>(this, nameof(BankAccount));
            BankCode = new DocumentItem<string>(this, nameof(BankCode));
            BankTitle1 = new DocumentItem<string>(this, nameof(BankTitle1));
            BankTitle2 = new DocumentItem<string>(this, nameof(BankTitle2));
        }

        public D02(IDocument parent) : base(parent)
        {
            // The constructors do not chain, unlike D14Group's, so a new item has to be created in
            // all three.
            BankAccount = new DocumentItem<string>(this, nameof(BankAccount));
            BankCode = new DocumentItem<string>(this, nameof(BankCode));
            BankTitle1 = new DocumentItem<string>(this, nameof(BankTitle1));
            BankTitle2 = new DocumentItem<string>(this, nameof(BankTitle2));
        }

        public D02(IDocument parent, string name, string listTitle, bool isReadOnly) : base(parent, name, listTitle, isReadOnly)
        {
            BankAccount = new DocumentItem<string>(this, nameof(BankAccount));
            BankCode = new DocumentItem<string>(this, nameof(BankCode));
            BankTitle1 = new DocumentItem<string>(this, nameof(BankTitle1));
            BankTitle2 = new DocumentItem<string>(this, nameof(BankTitle2));
        }

        public DocumentItem<string> BankAccount { get; }

        public DocumentItem<string> BankCode { get; }

        public DocumentItem<string> BankTitle1 { get; }

        public DocumentItem<string> BankTitle2 { get; }

        /// <summary>
        /// These four properties return the base items themselves, so a value set through D02R is
        /// the value of CompanyCode.
        /// </summary>
        public DocumentItem<string> D02R => CompanyCode;

        public DocumentReferenceItem<string> D02K => Country;

        public DocumentItem<string> D02P1 => Title1;

        public DocumentItem<string> D02A1 => Address1;
    }
}
