/*
 * Describes a goods list item by six text items (calibre, category, description, model, type and
 * goods name) and a header list of SerialNumber rows, all owned by the item and named after their
 * properties.
 */
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class Gun : BDGoodListItem
    {
        public Gun()
        {
            Calibre = new DocumentItem<string>(this, nameof(Calibre));
            Category = new DocumentItem<string>(this, nameof(Category));
            Description = new DocumentItem<string>(this, nameof(Description));
            Model = new DocumentItem<string>(this, nameof(Model));
            Type = new DocumentItem<string>(this, nameof(Type));
            GoodName = new DocumentItem<string>(this, nameof(GoodName));
            Serials = new BdHeaderList<SerialNumber>(this, nameof(Serials));
        }

        /// <summary>
        /// Repeats the parameterless setup instead of chaining to it, so a new field has to be
        /// created in both constructors or it stays null on one path.
        /// </summary>
        public Gun(IDocument parent) : base(parent)
        {
            Calibre = new DocumentItem<string>(this, nameof(Calibre));
            Category = new DocumentItem<string>(this, nameof(Category));
            Description = new DocumentItem<string>(this, nameof(Description));
            Model = new DocumentItem<string>(this, nameof(Model));
            Type = new DocumentItem<string>(this, nameof(Type));
            GoodName = new DocumentItem<string>(this, nameof(GoodName));
            Serials = new BdHeaderList<SerialNumber>(this, nameof(Serials));
        }

        public DocumentItem<string> Calibre { get; }

        public DocumentItem<string> Category { get; }

        public DocumentItem<string> Description { get; }

        public DocumentItem<string> Model { get; }

        public DocumentItem<string> Type { get; }

        public DocumentItem<string> GoodName { get; }

        /// <summary>
        /// The serial numbers sit in their own header list owned by this item, so one item can
        /// carry any number of them.
        /// </summary>
        public BdHeaderList<SerialNumber> Serials { get; }
    }
}
