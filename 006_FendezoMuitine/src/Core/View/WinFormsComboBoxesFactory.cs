/*
 * Makes the combo box control; each read builds a new drop-down list 150 wide.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsComboBoxesFactory : UiComboBoxesFactory
	{
		public override IUiItemsControl ComboBox { get { return new WinFormsComboBox(new ComboBox { Width = 150 }); } }
	}
}
