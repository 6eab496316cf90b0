/*
 * Kpn list form over pkodai10 records whose only change from its base is the caption, the text
 * Lang.GetString returns for TARICNom.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Kpn
{
    public class Kpn10UiModelForm : KpnListUiModelForm<pkodai10>
    {
        public Kpn10UiModelForm(DataSourceEventArgs eventArgs = null) : base(eventArgs)
        {

        }

        protected override string GetFormCaption() => Lang.GetString("TARICNom");
    }
}
