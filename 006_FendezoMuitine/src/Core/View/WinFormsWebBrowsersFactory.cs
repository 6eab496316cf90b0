using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsWebBrowsersFactory : UiWebBrowsersFactory
	{
		public override IUiWebBrowser WebBrowser { get { return new WinFormsWebBrowser(new System.Windows.Forms.WebBrowser()); } }
	}
}
