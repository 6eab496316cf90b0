using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The goods code (KPN) of an item: a reference item that also remembers how its picker
    /// is to be shown. A validation with MustShowForm set opens the picker: the 10 digit code
    /// list (ChooseKpn10FormActivated) when ForceKpn10 is set, otherwise the declaration's goods
    /// code form, whose picked code becomes the value.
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
        /// The picker is the 10 digit code list.
        /// </summary>
        public bool ForceKpn10 { get; set; }

        /// <summary>
        /// Screen area of the control the picker opens beside.
        /// </summary>
        public Rectangle Area { get; set; }

        /// <summary>
        /// The goods item the code belongs to.
        /// </summary>
        public BDGood Good { get; set; }

        /// <summary>
        /// The code row last chosen in the picker.
        /// </summary>
        public KpnBase KpnRecord { get; set; }

        public event Action<DataSourceEventArgs> ChooseGoodsFormActivated;

        public event Action<DataSourceEventArgs> ChooseKpn10FormActivated;

        public override DocumentValidationResults Validate()
        {
            var result = base.Validate();
            if (!MustShowForm)
                return result;
            MustShowForm = false;
            var args = new DataSourceEventArgs { Area = Area, SearchText = KpnCode };
            if (ForceKpn10)
            {
                ForceKpn10 = false;
                ChooseKpn10FormActivated?.Invoke(args);
            }
            else
            {
                var bd = (Good ?? Parent as BDGood)?.Bd ?? FindDocument();
                bd?.ChooseKpnCode8(args);
                if (!args.Cancel && args.DataSource is KpnBase picked)
                    Value = picked.ident?.Trim();
            }
            if (!args.Cancel && args.DataSource is KpnBase record)
                KpnRecord = record;
            return result;
        }

        private BDDocument FindDocument()
        {
            IDocument node = Parent;
            while (node != null)
            {
                if (node is BDDocument document)
                    return document;
                node = node.Parent;
            }
            return null;
        }
    }
}
