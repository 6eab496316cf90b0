namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Web page viewers.
	/// </summary>
	public abstract class UiWebBrowsersFactory
	{
		public abstract IUiWebBrowser WebBrowser { get; }
	}
}
