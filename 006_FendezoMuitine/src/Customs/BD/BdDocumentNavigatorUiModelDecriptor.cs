/*
 * Lays out the navigator strip in a fixed left-to-right order: the first and previous buttons, the
 * item label, box and total, the page label, box and total, the next and last buttons, a spacer
 * and the view-mode checkbox. The strip's control is never smaller than 135x40.
 */
using Fendezo.Muitine.Core.Application;
using System.Drawing;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
namespace Fendezo.Muitine.Customs.Bd
{
	public class BdDocumentNavigatorUiModelDecriptor : UiModelDescriptor<BdDocumentNavigatorUiModelController>
	{
		public BdDocumentNavigatorUiModelDecriptor(BdDocumentNavigatorUiModelController controller) : base(controller)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			Add(controller.FirstItemButton, false);
			Add(controller.PreviousItemButton, false);
			Add(controller.GetLabelControl(Lang.GetString("ItemNo"), controller.DocumentFont.Size), false);
			Add(controller.CurrentItemTextBoxContainer, false);
			Add(controller.TotalItemsLabel, false);
			Add(controller.GetLabelControl(Lang.GetString("PageNo"), controller.DocumentFont.Size), false);
			Add(controller.CurrentPageTextBoxContainer, false);
			Add(controller.TotalPagesLabel, false);
			Add(controller.NextItemButton, false);
			Add(controller.LastItemButton, false);
			Add($"", 1, false);
			Add(controller.BisPageViewModeCheckbox, false);
		}
		public override IUiControl GetControl()
		{
			var control = base.GetControl();
			control.MinimumSize = new Size(135, 40);
			return control;
		}

        internal void Reset()
        {
			// GoodIndex is set directly rather than through NavigatorAction, so
			// NavigatorActionRequest is not raised by a reset.
			controller.DataSource.GoodIndex = 1;
			controller.UpdateScreenElements();
		}
    }
}
