using System;
using System.Windows.Forms;
using Fendezo.Muitine.Core.View;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The search box of a list: Enter writes the text to the bound member and raises LoadData.
	/// </summary>
	public class UiQuickSearchBox : WinFormsTextBox, IUiDataLoader
	{
		public UiQuickSearchBox() : base(new TextBox())
		{
			IsEditMode = true;
			Control.KeyDown += (sender, e) =>
			{
				if (e.KeyCode != Keys.Enter)
					return;
				WriteBinding();
				LoadData?.Invoke(this, EventArgs.Empty);
				e.Handled = e.SuppressKeyPress = true;
			};
		}

		public event EventHandler LoadData;
	}
}
