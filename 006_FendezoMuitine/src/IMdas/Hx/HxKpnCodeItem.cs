using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// The commodity code of a goods item, with what the code picker needs when the user asks
    /// for it (F3): which picker, and where on the screen to show it.
    /// </summary>
    public class HxKpnCodeItem : DocumentItem<string>
    {
        public HxKpnCodeItem(IDocument parent, string name) : base(parent, name)
        {
        }

        /// <summary>
        /// The next validation opens the picker.
        /// </summary>
        public bool MustShowForm { get; set; }

        public KpnPickerType PickerType { get; set; }

        /// <summary>
        /// Screen area of the control that asked for the picker.
        /// </summary>
        public Rectangle Area { get; set; }
    }
}
