#if CMRMOD
using Fendezo.Customs.Managers.Bd;
using Fendezo.Customs.Managers.Cmr;
using Fendezo.Customs.Managers.Document;
#endif
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Text;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class PresentGoodsListUiModelForm : MuitineEditForm
	{
		private BDDocument dataSource;
		private BdGoodsPickerEventArgs eventArgs = null;

		public PresentGoodsListUiModelForm(BdGoodsPickerEventArgs eventArgs = null)
			: base(controller => new PresentGoodsListDescriptor(controller as PresentGoodsListUiModelController))
		{
			UiFormStyle = UiFormStyle.Dialog;
			this.eventArgs = eventArgs;

			dataSource = eventArgs.DataSource as BDDocument;
		}

		protected override string GetCaption() => Fendezo.Klevas.Lang.GetString("PerkelimasIsBdICmr");

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource) =>
			new PresentGoodsListUiModelController(factory, dataSource as BDDocument) { IsEditMode = true };

		protected override int AcceptChangesWarnBox() => 2;
		protected override async Task AcceptAction()
		{
			eventArgs.SelectedGoods = ((Controller as PresentGoodsListUiModelController).GoodsList.Model as PresentGoodsListUiModelListDescriptor).GetSelectedRows();

			await base.AcceptAction();
			eventArgs.Cancel = false;
		}

		public override async void OnCancelClick(object sender, EventArgs e)
		{
			base.OnCancelClick(sender, e);
			await Task.CompletedTask;
			eventArgs.Cancel = true;
		}

		public override IUiControl GetControl()
		{
			IUiForm control = base.GetControl() as IUiForm;
			SaveButton.Text = Fendezo.Klevas.Lang.GetString("Testi");

			CloseOnEscape = true;
			control.AutoSize = false;
			control.Size = new System.Drawing.Size(900, 550);
			control.AutoAdjustDimensions = false;
			return control;
		}
	}
}
