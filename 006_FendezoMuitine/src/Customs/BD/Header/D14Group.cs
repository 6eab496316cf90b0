/*
 * A BdCompany with a text item D14T, four bank items and an IsDeclarant flag, plus D14 names for
 * four inherited items.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D14Group : BdCompany
    {
        /// <summary>
        /// The parameterless and parent-only constructors chain down to the four-argument one with
        /// a null name and title and isReadOnly false, so every item is created in one place.
        /// </summary>
        public D14Group() : this(null)
        {
        }

        public D14Group(IDocument parent) : this(parent, null, null, false)
        {
        }

        public D14Group(IDocument parent, string name, string listTitle, bool isReadOnly) : base(parent, name, listTitle, isReadOnly)
        {
            D14T = new DocumentItem<string>(this, nameof(D14T));
            BankAccount = new DocumentItem<string>(this, nameof(BankAccount));
            BankCode = new DocumentItem<string>(this, nameof(BankCode));
            BankTitle1 = new DocumentItem<string>(this, nameof(BankTitle1));
            BankTitle2 = new DocumentItem<string>(this, nameof(BankTitle2));
            IsDeclarant = new DocumentItem<bool>(this, nameof(IsDeclarant));
        }

        public DocumentItem<string> D14T { get; }

        public DocumentItem<string> BankAccount { get; }

        public DocumentItem<string> BankCode { get; }

        public DocumentItem<string> BankTitle1 { get; }

        public DocumentItem<string> BankTitle2 { get; }

        public DocumentItem<bool> IsDeclarant { get; }

        /// <summary>
        /// These aliases return the base items themselves, so writes through them change
        /// CompanyCode, Country, Title1 and Address1.
        /// </summary>
        public DocumentItem<string> D14R => CompanyCode;

        public DocumentReferenceItem<string> D14K => Country;

        public DocumentItem<string> D14P1 => Title1;

        public DocumentItem<string> D14A1 => Address1;
    }
}
