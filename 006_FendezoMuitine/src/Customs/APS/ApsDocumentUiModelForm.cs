/*
 * Hosts the APS document editing form. It builds the controller and descriptor for a document,
 * forwards the controller's state and tab-stop events to the controls dispatcher, and opens the
 * print form as a dialog. On reload it wires those events to the reloaded controller and runs a
 * full dispatcher update before refreshing the company controls. Closing disposes the controller's
 * data source after the base form closes.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.APS.Print;

namespace Fendezo.Muitine.Customs.APS
{
	public class ApsDocumentUiModelForm : MuitineDocumentUiModelForm
	{
		public ApsDocumentUiModelForm(ApsUiDispatcherItem dispatcherItem)
		: base(dispatcherItem)
		{
		}

		public override string Title => Lang.GetString("NaujaPazyma");

		/// <summary>
		/// Sets IsValidationMode on the document before returning. The document must be a
		/// DocumentGroup; otherwise the as cast yields null and the assignment throws
		/// NullReferenceException.
		/// </summary>
		protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
		{
			var controller = new ApsDocumentUiModelController(factory, document);

			controller.DocumentStateChanged += (sender, e) => this.ControlsDispatcher.Update(false);

			controller.TabStopRefresh += (sender, e) =>
				this.ControlsDispatcher.UpdateTabStops(sender as Framework.Core.Documents.IDocumentItem, e);

			(document as DocumentGroup).IsValidationMode = true;

			return controller;
		}

		protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
		{
			return new ApsDocumentUiModelDescriptor(controller as ApsDocumentUiModelController);
		}

		protected override void AfterReloadControls()
		{
			base.AfterReloadControls();

			var controller = this.Controller as ApsDocumentUiModelController;

			controller.DocumentStateChanged += (sender, e) => this.ControlsDispatcher.Update(false);

			controller.TabStopRefresh += (sender, e) =>
				this.ControlsDispatcher.UpdateTabStops(sender as Framework.Core.Documents.IDocumentItem, e);

			// Update(true) runs here, while the state-change handler passes false. The company
			// control groups are refreshed only after this update.
			this.ControlsDispatcher.Update(true);

			controller.UpdateScreenElements();
		}

		#region Методы

		public override void Print()
		{
			// The print form is built inside the callback given to ShowDialog, from the
			// controller's current data row cast to ApsDocument.
			UiSystem.ShowDialog(() =>
			{
				var document = this.Controller.OrmDataRow as ApsDocument;
				var form = new ApsPrintUiModelForm(document);
				form.Initialize(this.Factory);
				var ret = form.GetControl() as IUiForm;
				return ret;
			});
		}

		public override void Close()
		{
			base.Close();
			(this.Controller as ApsDocumentUiModelController).DataSource.Dispose();
		}
		#endregion

		#region События

		/// <summary>
		/// sender must be a MuitineDocument. Validation results are handled through
		/// UiSystem.StartNew rather than inline, and this handler is subscribed before the base
		/// attaches its own events.
		/// </summary>
		public override void AttachFormEvents(MuitineDocumentHead sender)
		{
			(sender as MuitineDocument).LogicValidateFinished +=
				(item) => UiSystem.StartNew(() => this.OnLogicValidateFinished(item));

			base.AttachFormEvents(sender);
		}
		#endregion
	}
}
