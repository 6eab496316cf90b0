using System.Drawing;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The goods code (KPN) of an item: a reference item that also remembers how its picker
    /// is to be shown.
    /// </summary>
    public class KpnReferenceItem : DocumentReferenceItem<string>
    {
        public KpnReferenceItem(IDocument parent, string name) : base(null, null, parent, name)
        {
        }

        /// <summary>
        /// The code without the separators the formatted text box shows.
        /// </summary>
        public string KpnCode => (Value ?? string.Empty).Replace(".", string.Empty).Replace(" ", string.Empty);

        public KpnPickerType PickerType { get; set; }

        /// <summary>
        /// The next validation opens the goods code picker.
        /// </summary>
        public bool MustShowForm { get; set; }

        /// <summary>
        /// Screen area of the control the picker opens beside.
        /// </summary>
        public Rectangle Area { get; set; }
    }
}
