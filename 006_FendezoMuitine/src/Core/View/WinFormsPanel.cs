using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsPanel : WinFormsContainer<Panel>, IUiFocusBorderContainer, IUiEditContainer
	{
		public WinFormsPanel(Panel control) : base(control)
		{
			control.KeyDown += (sender, e) =>
			{
				if (e.KeyData == (Keys.Control | Keys.S) && SaveEvent != null)
				{
					PerformSave();
					e.Handled = true;
				}
			};
		}

		public int UiBorderWidth
		{
			get { return Control.Padding.All < 0 ? 0 : Control.Padding.All; }
			set { Control.Padding = new Padding(value); }
		}

		public event System.Action SaveEvent;

		public void PerformSave()
		{
			SaveEvent?.Invoke();
		}
	}
}
