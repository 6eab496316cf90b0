using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using System;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// The goods code (KPN) of a warehouse goods line.
    /// </summary>
    public class WarehouseCommodityItem : KpnReferenceItem
    {
        public WarehouseCommodityItem(IDocument parent, string name)
            : base(parent, name)
        {
        }

        /// <summary>
        /// Raised by ChangedUnit, after a code was chosen, so the line can take the code's unit.
        /// </summary>
        public event EventHandler UnitChanged;

        public void ChangedUnit()
        {
            UnitChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
