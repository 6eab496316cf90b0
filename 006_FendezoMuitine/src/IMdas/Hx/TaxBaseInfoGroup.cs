/*
 * A list row giving a tax base as a quantity in a measurement unit. The unit is a reference keyed
 * by "kodas" in the matvien classification. TaxBaseInfoGroupUiModelController edits these rows
 * through a picker and a number box.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class TaxBaseInfoGroup : HxDocumentListItem
    {
        public TaxBaseInfoGroup()
        {
            CreateItems();
        }

        public TaxBaseInfoGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            measurementUnitAndQualifier = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.MatavimoVienetai.matvien), "kodas", this, nameof(measurementUnitAndQualifier));
            quantity = new DocumentItem<decimal>(this, nameof(quantity));
        }

        public DocumentReferenceItem<string> measurementUnitAndQualifier { get; private set; }

        public DocumentItem<decimal> quantity { get; private set; }
    }
}
