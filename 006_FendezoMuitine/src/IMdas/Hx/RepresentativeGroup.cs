/*
 * A company group that adds one code item, status450COM, a reference keyed by "kodas" with no
 * classification type given.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class RepresentativeGroup : HxCompanyGroup
    {
        public RepresentativeGroup()
        {
            CreateItems();
        }

        public RepresentativeGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            status450COM = new DocumentReferenceItem<string>(null, "kodas", this, nameof(status450COM));
        }

        public DocumentReferenceItem<string> status450COM { get; private set; }
    }
}
