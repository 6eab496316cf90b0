/*
 * Wraps one decimal document item, BSvoris, in a group; the parameterless constructor chains with
 * a null parent document.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class BSvorisGroup : DocumentGroup
    {
        public BSvorisGroup() : this(null)
        {
        }

        public BSvorisGroup(IDocument parent) : base(parent)
        {
            BSvoris = new DocumentItem<decimal>(this, nameof(BSvoris));
        }

        public DocumentItem<decimal> BSvoris { get; }
    }
}
