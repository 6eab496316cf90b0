/*
 * Opens the register of detail rows as a non-modal, single-instance form that closes on Escape.
 * Its caption comes from a resource key, and its list is built by DtarDetailListUiModelDescriptor.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Dtar
{
    public class DtarDetailListUiModelForm : DtarListUiModelFormBase<DtarDetail>
    {
        public DtarDetailListUiModelForm() : base()
        {
            UiFormStyle = UiFormStyle.NonModalSingleInstance;
            CloseOnEscape = true;
        }

        protected override void SetFormCaption()
        {
            Text = Lang.GetString("ApskaitosRegistras");
        }

        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            return new DtarDetailListUiModelDescriptor();
        }
    }
}
