/*
 * Shows a multi-item view of a BD document: a navigator docked on the left and an item sheet
 * filling the rest of the form. GetController resets the document's navigator before wrapping it
 * in a controller. GetCustomContainer then builds both controls from that controller and wires the
 * navigator's action requests. A request either reloads the whole form, when one-item mode has
 * flipped, or moves the sheet to the current good and focuses it. Most screen refreshes run with
 * layout suspended and end by focusing the active good. The form is offered only when the document
 * has more than one good.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd.Print;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using System;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
	public class BdBisDocumentUiModelForm : MuitineDocumentUiModelForm
	{
		private BdBisDocumentUiModelUserControl bisContainerModel = null;
		private BdDocumentNavigatorUiModelDecriptor navigator = null;

		private bool isOneItemMode = false;

		public BdBisDocumentUiModelForm(BdPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
		{
		}

		public override string Title
		{
			get
			{
				// Cle gives "CLE BIS", Bd or Bdk gives "BDK BIS", and any other type falls through
				// to "BD BIS". A null DispacherItem makes each comparison false, so it also gives
				// "BD BIS".
				if (DispacherItem?.ManagerItem.Type == MuitineDocumentType.Cle)
					return "CLE BIS";
				else if (DispacherItem?.ManagerItem.Type == MuitineDocumentType.Bd || DispacherItem?.ManagerItem.Type == MuitineDocumentType.Bdk)
					return "BDK BIS";
				return "BD BIS";
			}
		}

		protected override void SetFormCaption()
		{
			base.SetFormCaption();
		}

		protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
		{
			// The document is dereferenced straight after the `as` cast, so it must be a
			// BDDocument. Its navigator is reset before the controller is built, so the controller
			// starts from that reset state.
			BDDocument bdDataSource = document as BDDocument;
			bdDataSource.Navigator.Reset();
			var controller = new BisDocumentUiModelController(factory, bdDataSource);
			// A state change refreshes the dispatcher's controls and flags the dispatcher item so
			// its indicators update.
			controller.DocumentStateChanged += (object sender, EventArgs e) =>
			{
				ControlsDispatcher.Update();
				DispacherItem.SetMustUpdate();//updates indicators
			};

			return controller;
		}

		protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
		{
			return null;
		}

		protected override IUiContainer GetCustomContainer(IUiModelController controller)
		{
			// The form's own scrolling is turned off and the panel fills it; the form's size is
			// set further down from the sheet.
			UiForm.AutoScroll = false;
			var container = Factory.UserInterface.Containers.Panel;
			container.AutoSize = false;
			container.UiDockStyle = UiDockStyle.Fill;
			BisDocumentUiModelController bisController = controller as BisDocumentUiModelController;

			navigator = new BdDocumentNavigatorUiModelDecriptor(bisController.NavigatorController);
			navigator.Initialize(Factory);
			var navigatorControl = navigator.GetControl();
			//bis container
			bisContainerModel = new BdBisDocumentUiModelUserControl(controller as BisDocumentUiModelController);

			// The one-item mode is captured when the container is built. On a later navigator
			// request, a different mode means the layout no longer fits, so the form reloads;
			// otherwise it only navigates.
			isOneItemMode = bisController.NavigatorController.DataSource.IsOneItemMode;
			bisController.NavigatorController.NavigatorActionRequest += async (object sender, EventArgs e) =>
			{
				if (isOneItemMode != bisController.NavigatorController.DataSource.IsOneItemMode)
					await Reload();
				else
					(DispacherItem as BdPackageManagerUiDispatcherItem)?.NavigateToGoodAndFocus();
			};
			bisContainerModel.Initialize(Factory);


			var bisControl = bisContainerModel.GetControl() as IUiContainer;
			// The sheet's size becomes both the form's starting size and its minimum, so the form
			// cannot shrink below the sheet.
			UiForm.MinimumSize = bisControl.Size;
			UiForm.Size = bisControl.Size;
			navigatorControl.UiDockStyle = UiDockStyle.Left;
			bisControl.UiDockStyle = UiDockStyle.Fill;
			container.AddControl(bisControl);
			container.AddControl(navigatorControl);
			return container;
		}

		protected async override Task AfterReloadControlsAsync()
		{
			await base.AfterReloadControlsAsync();
			NavigateToGoodAndFocus();
			await Task.CompletedTask;
		}

		internal void NavigateToGoodAndFocus()
		{
			// Layout stays suspended while bindings refresh, the sheet moves to the active good
			// and the controls update. The finally block resumes layout and still focuses the
			// active good if a step throws.
			BisDocumentUiModelController controller = Controller as BisDocumentUiModelController;
			try
			{
				UiForm.SuspendLayout();
				controller.NavigatorController.UpdateBindingsWithoutChangeActions();
				bisContainerModel.NavigateToGoodAndFocus();
				UpdateControls();
			}
			finally
			{
				UiForm.ResumeLayout(false);
				bisContainerModel.FocusActiveGood();
			}
		}

		private void UpdateControls()
		{
			BisDocumentUiModelController controller = Controller as BisDocumentUiModelController;
			try
			{
				// Null-conditional calls let this also run when it is queued through
				// UiSystem.StartNew.
				UiForm?.SuspendLayout();
				ControlsDispatcher?.Update(true);
				controller?.UpdateScreenElements();
			}
			finally
			{
				UiForm?.ResumeLayout(false);
			}
		}

		private Task UpdateControlsAsync()
		{
			return UiSystem.StartNew(() => UpdateControls());
		}

		protected override void AfterReloadControls()
		{
			base.AfterReloadControls();
			if (Controller is BisDocumentUiModelController controller)
			{
				// Every run of this method subscribes one more handler to the controller. The
				// refresh that follows is started without being awaited.
				controller.DocumentStateChanged += (object sender, EventArgs e) => ControlsDispatcher.Update();
				UpdateControlsAsync();
			}
		}

		public void GoTo(int itemNumber)
		{
		}

		public override bool IsFormAvailable()
		{
			// The form is available only when a data source exists and it is a BDDocument holding
			// more than one good; for example, one good gives false.
			if (DispacherItem.DataSource == null)
				return false;
			if ((DispacherItem.DataSource as BDDocument).Goods.Count > 1)
				return true;
			else
				return false;
		}


		internal void OnPageCountChange()
		{
			// Focus moves to the navigator before the sheet and navigator reset, so the focused
			// control is not one being rebuilt; focus returns to the active item afterwards. The
			// dispatcher then takes the rebuilt sheet's controls, which it refreshes on a change.
			navigator?.Control?.Focus();
			bisContainerModel?.Reset();
			navigator?.Reset();
			ControlsDispatcher?.ResetControlsList();
			SetFocusOnceAction(form => bisContainerModel.FocusActiveGood());
		}

		public override void Print()
		{
			base.Print();
			UiSystem.ShowDialog(() => 
			{
				// XML values on the document are cleared before the print form is built over it.
				var po = Controller.OrmDataRow as BDDocument;
				po.ClearXmlValues();
				var model = new BdPrintUiModellForm(po);
				model.Initialize(Factory);
				return model.GetControl() as IUiForm;
			});
		}

		internal void ResetGoodsDataSource()
		{
			// The sheet's goods source is swapped now; navigating and focusing are handed to
			// SetFocusOnceAction rather than run here.
			bisContainerModel?.ChangeGoodsDataSource();
			SetFocusOnceAction(form => NavigateToGoodAndFocus());
		}
	}
}
