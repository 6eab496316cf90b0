/*
 * A goods list row that adds a container number to the fields of BDGoodListItem.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class Container : BDGoodListItem
    {
        /// <summary>
        /// The base is built with a null parent here, so Good is null for this row.
        /// </summary>
        public Container()
        {
            ContainerNumber = new DocumentItem<string>(this, nameof(ContainerNumber));
        }

        public Container(IDocument parent) : base(parent)
        {
            ContainerNumber = new DocumentItem<string>(this, nameof(ContainerNumber));
        }

        public DocumentItem<string> ContainerNumber { get; }
    }
}
