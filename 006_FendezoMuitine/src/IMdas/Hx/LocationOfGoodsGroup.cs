/*
 * Extends the company group with location fields: three code references, a customs office
 * reference into the postai classification, and a nested EconomicOperatorGroup whose parent is
 * this group. Both constructors build the same items, so none of them is null after construction.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class LocationOfGoodsGroup : HxCompanyGroup
    {
        public LocationOfGoodsGroup()
        {
            CreateItems();
        }

        public LocationOfGoodsGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            // These three pass null where CustomsOfficeReference passes a classification type.
            // Each still names "kodas" as its key.
            typeOfLocation = new DocumentReferenceItem<string>(null, "kodas", this, nameof(typeOfLocation));
            qualifierOfIdentification = new DocumentReferenceItem<string>(null, "kodas", this, nameof(qualifierOfIdentification));
            authorisationNumber = new DocumentReferenceItem<string>(null, "kodas", this, nameof(authorisationNumber));
            CustomsOfficeReference = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.MuitinesIstaigos.postai), "kodas", this, nameof(CustomsOfficeReference));
            EconomicOperator = new EconomicOperatorGroup(this);
        }

        public DocumentReferenceItem<string> typeOfLocation { get; private set; }

        public DocumentReferenceItem<string> qualifierOfIdentification { get; private set; }

        public DocumentReferenceItem<string> authorisationNumber { get; private set; }

        public DocumentReferenceItem<string> CustomsOfficeReference { get; private set; }

        public EconomicOperatorGroup EconomicOperator { get; private set; }
    }
}
