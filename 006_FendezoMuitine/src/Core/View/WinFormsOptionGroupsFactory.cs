/*
 * Returns a new option group over a fresh FlowLayoutPanel on every read of OptionGroup.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsOptionGroupsFactory : UiOptionGroupsFactory
	{
		public override IUiOptionControl OptionGroup { get { return new WinFormsOptionGroup(new FlowLayoutPanel()); } }
	}
}
