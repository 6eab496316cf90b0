/*
 * Extends HxCompanyGroup with one main contact person. The base constructor runs before
 * CreateItems, so the company items exist first.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class CarrierGroup : HxCompanyGroup
    {
        public CarrierGroup()
        {
            CreateItems();
        }

        public CarrierGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            MainContactPerson = new ContactPersonGroup(this);
        }

        public ContactPersonGroup MainContactPerson { get; private set; }
    }
}
