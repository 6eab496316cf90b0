using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsWebBrowsersFactory : UiWebBrowsersFactory
	{
		/// <summary>
		/// Mono's Windows Forms has no browser engine (its page stays blank): there the page is shown as text.
		/// </summary>
		public override IUiWebBrowser WebBrowser
		{
			get
			{
				if (System.Type.GetType("Mono.Runtime") != null)
					return new WinFormsTextWebBrowser(new TextBox());
				return new WinFormsWebBrowser(new System.Windows.Forms.WebBrowser());
			}
		}
	}
}
