/*
 * Kpn list form over pkodai8 records whose only change from its base is the caption, the text
 * Lang.GetString returns for Nomenklatura.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Kpn
{
    public class Kpn8UiModelForm : KpnListUiModelForm<pkodai8>
    {
        public Kpn8UiModelForm(DataSourceEventArgs eventArgs = null) : base(eventArgs)
        {

        }

        protected override string GetFormCaption() => Lang.GetString("Nomenklatura");
    }
}
