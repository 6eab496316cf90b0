/*
 * Holds only an economic operator's identification number, as one string item owned by this group
 * and named after its property.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class EconomicOperatorGroup : DocumentGroup
    {
        public EconomicOperatorGroup()
        {
            CreateItems();
        }

        public EconomicOperatorGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            identificationNumber = new DocumentItem<string>(this, nameof(identificationNumber));
        }

        public DocumentItem<string> identificationNumber { get; private set; }
    }
}
