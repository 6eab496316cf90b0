/*
 * Describes one entry of D52Group's guarantee list, with RegistrationNumber,
 * AuthorizationReference and AccCode as text items. Both constructors create the same three items:
 * one with no parent, the other passing a parent to BDHeaderListItem. An added item must therefore
 * go into both.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class Guarantee : BDHeaderListItem
    {
        public Guarantee()
        {
            RegistrationNumber = new DocumentItem<string>(this, nameof(RegistrationNumber));
            AuthorizationReference = new DocumentItem<string>(this, nameof(AuthorizationReference));
            AccCode = new DocumentItem<string>(this, nameof(AccCode));
        }

        public Guarantee(IDocument parent) : base(parent)
        {
            RegistrationNumber = new DocumentItem<string>(this, nameof(RegistrationNumber));
            AuthorizationReference = new DocumentItem<string>(this, nameof(AuthorizationReference));
            AccCode = new DocumentItem<string>(this, nameof(AccCode));
        }

        public DocumentItem<string> RegistrationNumber { get; }

        public DocumentItem<string> AuthorizationReference { get; }

        public DocumentItem<string> AccCode { get; }
    }
}
