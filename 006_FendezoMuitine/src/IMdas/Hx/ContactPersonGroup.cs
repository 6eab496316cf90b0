/*
 * Holds a contact person's name, phone number and e-mail address as three string items owned by
 * this group. CarrierGroup creates one of these as its main contact.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ContactPersonGroup : DocumentGroup
    {
        public ContactPersonGroup()
        {
            CreateItems();
        }

        public ContactPersonGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            name = new DocumentItem<string>(this, nameof(name));
            phoneNumber = new DocumentItem<string>(this, nameof(phoneNumber));
            eMailAddress = new DocumentItem<string>(this, nameof(eMailAddress));
        }

        public DocumentItem<string> name { get; private set; }

        public DocumentItem<string> phoneNumber { get; private set; }

        public DocumentItem<string> eMailAddress { get; private set; }
    }
}
