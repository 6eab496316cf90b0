/*
 * Holds an identification type, an identification number and a nationality for the active border
 * transport means, each an item owned by this group under its property name. Both constructors
 * call CreateItems, so the three properties are never null once a caller has the group.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ActiveBorderTransportMeansGroup : DocumentGroup
    {
        public ActiveBorderTransportMeansGroup()
        {
            CreateItems();
        }

        public ActiveBorderTransportMeansGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            // Passes null as its first argument, where nationality passes the salys classification
            // type.
            typeOfIdentification468COM = new DocumentReferenceItem<string>(null, "kodas", this, nameof(typeOfIdentification468COM));
            identificationNumber = new DocumentItem<string>(this, nameof(identificationNumber));
            nationality = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Salys.salys), "kodas", this, nameof(nationality));
        }

        public DocumentReferenceItem<string> typeOfIdentification468COM { get; private set; }

        public DocumentItem<string> identificationNumber { get; private set; }

        public DocumentReferenceItem<string> nationality { get; private set; }
    }
}
