using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A set of tab pages, each known by a key.
	/// </summary>
	public interface IUiPageFrameControl : IUiContainer
	{
		/// <summary>
		/// Adds a tab; its content is made by contentGetter when the tab is first selected (null
		/// gives an empty page).
		/// </summary>
		void AddPage(string key, string caption, Func<IUiControl> contentGetter);
		/// <summary>
		/// Makes the content of the tabs not selected yet.
		/// </summary>
		void CreateAllPages();
		void ForceSelectTab(string key);
		void SetTabEnabled(string key, bool enabled);
		string SelectedTabKey { get; }
		/// <summary>
		/// Raised with the selected tab's key.
		/// </summary>
		event SelectedTabChangedDelegate SelectedTabChanged;
	}
}
