using System.Windows.Forms;
using Fendezo.Muitine.Core.View;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The panel a picker's list is shown in.
	/// </summary>
	public class UiPickerContainer : WinFormsContainer<Panel>, IUiPickerContainer
	{
		public UiPickerContainer() : base(new Panel { AutoSize = false })
		{
		}
	}
}
