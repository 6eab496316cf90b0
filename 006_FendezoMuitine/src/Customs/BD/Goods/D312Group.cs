/*
 * A goods sub-group of three text fields, a flag and a collection of BDTemporaryListItem rows. The
 * collection is created with the group, so it is never null and starts empty. Both constructors
 * build the same fields.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D312Group : BdGoodGroup
    {
        public D312Group()
        {
            D312P1 = new DocumentItem<string>(this, nameof(D312P1));
            D312P2 = new DocumentItem<string>(this, nameof(D312P2));
            D312P3 = new DocumentItem<string>(this, nameof(D312P3));
            D312SAR = new DocumentItem<bool>(this, nameof(D312SAR));
            // The collection is registered under its property name on this group.
            CargoDescriptionList = new DocumentCollection<BDTemporaryListItem>(this, nameof(CargoDescriptionList));
        }

        public D312Group(IDocument parent) : base(parent)
        {
            D312P1 = new DocumentItem<string>(this, nameof(D312P1));
            D312P2 = new DocumentItem<string>(this, nameof(D312P2));
            D312P3 = new DocumentItem<string>(this, nameof(D312P3));
            D312SAR = new DocumentItem<bool>(this, nameof(D312SAR));
            CargoDescriptionList = new DocumentCollection<BDTemporaryListItem>(this, nameof(CargoDescriptionList));
        }

        public DocumentItem<string> D312P1 { get; }

        public DocumentItem<string> D312P2 { get; }

        public DocumentItem<string> D312P3 { get; }

        public DocumentItem<bool> D312SAR { get; }

        public DocumentCollection<BDTemporaryListItem> CargoDescriptionList { get; }
    }
}
