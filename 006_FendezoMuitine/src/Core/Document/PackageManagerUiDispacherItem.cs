/*
 * A panel that stands for one document in a package manager strip. It holds a dok_pak item, an
 * optional caption box, an activity indicator and one button per registered document form.
 * ConfigureControl builds the panel, and AddDocumentForm or RegisterForm add the buttons.
 * InvokePrepareData covers the panel with the indicator, runs the item's data preparation on a
 * worker thread and sends UI work back through UiSystem.Context. It then removes the indicator,
 * opens the chosen form and clears the change state. A static counter shared by every instance
 * tracks loads in progress, and the static Show helpers move dialogs onto the main form's thread
 * and block until they finish.
 */
using Fendezo.Klevas.Core.Controls;
using System;
using System.Collections.Generic;
using static Fendezo.Klevas.Core.Application.EnvironmentHelper;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Framework.Resources;
using System.Drawing;
using System.Reflection;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System.Threading.Tasks;
using static Fendezo.Muitine.Customs.MuitineFieldDescriptor;
using Fendezo.Muitine.Customs;
using System.Linq;

namespace Fendezo.Muitine.Core.Document
{
	public class PackageManagerUiDispacherItem : UiModelUserControl, IDisposable
	{
		private readonly dok_pak managerItem;
		private readonly PackageManagerUiDispatcher uiDispatcher;
		/// <summary>
		/// Shared by all instances and changed only under syncRoot. LoadingId raises it when an id
		/// is first read, and DecrementLoadingCounter lowers it when a load ends.
		/// </summary>
		private static int loadingCounter = 0;		
		private static object syncRoot = new object();

		private List<PackegeManagerDispatcherItemButton> buttons;
		private IUiPictureControl activityIndicator;
		private IUiControl captionTextBox;
		/// <summary>
		/// Zero means no id is assigned; the LoadingId getter assigns one lazily.
		/// </summary>
		private int loadingId = 0;
		/// <summary>
		/// True from the moment the indicator is added in InvokePrepareData until it is removed
		/// again.
		/// </summary>
		private bool isDataPrepare = false;
		/// <summary>
		/// Set by CanCloseForm and copied to managerItem in BeforeCloseAction, so CanCloseForm must
		/// run first for the copied value to be current.
		/// </summary>
		private bool notMoveToArchive = false;

		/// <summary>
		/// For Factory initialization
		/// </summary>
		public PackageManagerUiDispacherItem()
		{
		}
		
		/// <summary>
		/// The buttons list is created only here. The parameterless constructor leaves buttons,
		/// managerItem and uiDispatcher null.
		/// </summary>
		public PackageManagerUiDispacherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
		{
			this.uiDispatcher = uiDispatcher;
			this.managerItem = managerItem;

			this.buttons = new List<PackegeManagerDispatcherItemButton>();
		}

		public MuitineDocumentEditArgs EditArgs => this.managerItem.EditArgs;

		/// <summary>
		/// Null when no button is active or no buttons exist.
		/// </summary>
		public UiModelForm ActiveForm => this.Buttons.FirstOrDefault(item => item.IsActive)?.Form;

		public virtual string Caption => "";

		public MuitineDocumentHead DataSource => this.managerItem.DataSource;

		/// <summary>
		/// Runs managerItem.PrepareData on the thread pool. In interactive mode the callback uses
		/// Context.Send, so the worker waits while AttachDocumentEvents runs on the UI context. If
		/// PrepareData returns false or throws, a close request is posted without waiting.
		/// </summary>
		public async Task PrepareData()
		{
			await Task.Run(() =>
			{
				try
				{
					bool result = false;
					if (this.UiDispatcher.IsInteractiveMode)
						result = this.managerItem.PrepareData((sender) => Klevas.Core.Application.UiSystem.Context.Send(state => this.AttachDocumentEvents(sender), null));
					else
						result = this.managerItem.PrepareData(null);

					if (result == false)
						Klevas.Core.Application.UiSystem.Context.Post(async state => await this.UiDispatcher.CloseDocumentOrForm(this), null);
				}
				catch (Exception ex)
				{
					// Exceptions are caught inside the task, so the awaited task does not fault
					// from them. The error box and the close request are posted in that order.
					Klevas.Core.Application.UiSystem.Context.Post(state => UiExceptionBox.Show(ex), null);
					Klevas.Core.Application.UiSystem.Context.Post(async state => await this.UiDispatcher.CloseDocumentOrForm(this), null);
				}
			});
			// Runs on the awaiting context after the worker finishes, whether or not preparation
			// succeeded.
			this.AfterDataLoad();

			// InvokePrepareData clears IsLoading only after this method returns, so on that path
			// this check sees the value set before the load began.
			if (!MuitineApplication.Environment.IsAuthorizedTraderMode && !managerItem.EditArgs.IsLoading)
			{
				CurrentMuitineDocumentsManagerExtensions.Run(CurrentMuitineDocumentsManagerMode.Editing, new MuitineDocumentHead[] { this.DataSource }, null);
			}
		}

		/// <summary>
		/// Builds a stretched loading image over a light gray background at alpha 100 of 255,
		/// docked to fill the panel. InvokePrepareData relies on it existing, and ConfigureControl
		/// creates it.
		/// </summary>
		private void InitializeActivityIndicator()
		{
			activityIndicator = Factory.UserInterface.Pictures.PictureBox;
			activityIndicator.UiPictureSizeMode = UiPictureSizeMode.StretchImage;
			activityIndicator.Image = BitmapResources.LoadingCircle;
			activityIndicator.BackColor = Color.FromArgb(100, Color.LightGray);
			activityIndicator.AutoSize = false;
			activityIndicator.UiDockStyle = UiDockStyle.Fill;
		}

		/// <summary>
		/// Reached on the UI context from the PrepareData callback; each button's form attaches its
		/// events to the prepared document.
		/// </summary>
		public virtual void AttachDocumentEvents(MuitineDocumentHead sender)
		{
			foreach(PackegeManagerDispatcherItemButton button in this.Buttons)
			{
				button.Form.AttachFormEvents(sender);
			}
		}

		protected virtual void RegisterEvents()
		{
		}

		/// <summary>
		/// Clears every subscriber of the data source, not only those added by this item; does
		/// nothing when DataSource is null.
		/// </summary>
		protected virtual void UnregisterEvents()
		{
			this.DataSource?.ClearSubscribers();		
		}

		public void SetMustUpdate()
		{
			foreach (PackegeManagerDispatcherItemButton button in this.Buttons)
				button.Form.MustUpdate = true;
		}

		public virtual void Previous(bool page = false)
		{
		}

		public virtual void Next(bool page = false)
		{
		}

		/// <summary>
		/// Takes the next counter value on first read and keeps it until DecrementLoadingCounter
		/// resets it. Example: two items read it and get 1 and 2. The first finishes, so the
		/// counter drops to 1 and its id becomes 0. Its next read gives 2.
		/// </summary>
		internal int LoadingId
		{
			get
			{
				if (this.loadingId == 0)
					this.loadingId = IncrementLoadingCounter();

				return this.loadingId;
			}
		}

		private int IncrementLoadingCounter()
		{
			lock (syncRoot)
			{
				loadingCounter++;
			}
			return loadingCounter;
		}

		/// <summary>
		/// Clamps at zero, so a decrement without a matching increment never leaves the counter
		/// negative.
		/// </summary>
		private void DecrementLoadingCounter()
		{
			lock (syncRoot)
			{
				this.loadingId = 0;
				loadingCounter--;

				if (loadingCounter < 0)
					loadingCounter = 0;
			}
		}

		internal async Task InvokePrepareData(bool forceFormOpen = false)
		{
			IUiContainer container = this.Control as IUiContainer;

			try
			{
				// Drawing stays suspended while the indicator is added and brought to the front,
				// so the panel repaints once when the finally block resumes it.
				container.SuspendDrawing();
				isDataPrepare = true;

				container.AddControl(this.activityIndicator);
				this.activityIndicator.BringToFront();

				this.UiDispatcher.SetSize();
				this.Refresh();
			}
			finally
			{
				this.Control.ResumeDrawing(true);
			}

			try
			{
				// PrepareData handles its own worker exceptions, so this catch gets failures from
				// AfterDataLoad or the editing run. They are stored on the data source rather than
				// rethrown.
				await PrepareData();
			}
			catch(Exception ex)
			{
				this.DataSource.LoadException = ex;
			}

			try
			{
				container.SuspendDrawing();
				container.RemoveControl(this.activityIndicator);
				isDataPrepare = false;
				this.Refresh();
				if (this.captionTextBox != null)
					this.captionTextBox.Text = this.Caption;
				this.UiDispatcher.SetSize();
				// A title document always refreshes the main form caption and opens its active
				// form, whatever the caller passed.
				if (this.IsTitleDocument)
				{
					UiDispatcher.MainForm.SetFormCaption();
					forceFormOpen = true;
				}

				// GetActiveButton chooses the preferred part, or else the first button. Clicking
				// it opens that form, but only if preparation was not canceled.
				if (forceFormOpen && this.DataSource.IsPrepareDataCanceled == false)
				{
					var button = this.GetActiveButton(this.EditArgs);
					if (button != null)
						button.ButtonClick(this, new EventArgs());
				}

				this.Buttons.ForEach(item => item.UpdateCaption());

			   // Change tracking is reset after loading so the load itself does not look like an
			   // edit. IsLoading is then cleared and the load counter released last.
			   this.DataSource.ResetIsChanged();
				this.EditArgs.IsLoading = false;
				this.DecrementLoadingCounter();				
			}
			finally
			{
				container.ResumeDrawing(true);
			}
		}

		internal virtual Task AfterPrepareDataAsync() => Task.CompletedTask;

		/// <summary>
		/// Compares each button's text with PrefferedPartId. Example: with buttons "A" and "B", an
		/// id of "B" picks B, and "C" or no id picks A. Returns null only when there are no
		/// buttons.
		/// </summary>
		public PackegeManagerDispatcherItemButton GetActiveButton(MuitineDocumentEditArgs args = null)
		{
			PackegeManagerDispatcherItemButton button = null;

			if(args?.PrefferedPartId!=null)
				button = this.Buttons.FirstOrDefault(item => item.Control.Text.ToString() == args?.PrefferedPartId);

			if (button == null)
				button = this.Buttons.FirstOrDefault();

			return button;
		}

		protected virtual void AfterDataLoad()
		{
			RegisterEvents();
		}

		public dok_pak ManagerItem => managerItem;
		public PackageManagerUiDispatcher UiDispatcher => uiDispatcher;
		public List<PackegeManagerDispatcherItemButton> Buttons => buttons;
		internal MuitineDocumentCollectionUiModelForm CollectionForm => uiDispatcher.MainForm;
		public bool IsDataPrepare => isDataPrepare;
		public bool IsTitleDocument { get; set;} //True for title document

		/// <summary>
		/// Copies the main form's close flags and the last CanCloseForm decision onto the manager
		/// item, but only when it has a data source.
		/// </summary>
		internal void BeforeCloseAction()
		{
			this.uiDispatcher?.ActiveForm?.BeforeCloseAction();

			if (this.managerItem != null && managerItem.DataSource !=null)
			{
				this.managerItem.IsDocumentClosed = this.uiDispatcher.MainForm.UiForm.IsClosedByUser;
				this.managerItem.IsMdiFormClosing = this.uiDispatcher.MainForm.UiForm.IsMdiFormClosing;
				this.managerItem.NotMoveToArchive = this.notMoveToArchive;
			}
		}

		internal void AfterCloseAction()
		{
			this.UnregisterEvents();
		}

		public virtual void DefineDocumentForms()
		{
		}

		public virtual void FocusError(BdErrorItem error)
		{
			TryToFocusControlByDocumentField(error.ErrorMessage.FocusField);
		}

		/// <summary>
		/// Stops at the first form that has a control for the field: that button is clicked so its
		/// form shows, then the control gets focus. Does nothing if no form has one.
		/// </summary>
		public virtual void TryToFocusControlByDocumentField(IDocument field)
		{
			foreach (var button in buttons)
			{
				var controlHolder = button.Form;
				var control = controlHolder.GetControlByDocumentItem(field);
				
				if (control != null)
				{
					button.ButtonClick(this, new System.EventArgs());
					control.Focus();
					break;
				}
			}
		}

		public PackegeManagerDispatcherItemButton GetByModelForm(UiModelForm form)
		{
			if (form == null) return null;

			var result = this.buttons.FirstOrDefault(item => item.Form == form);
			return result;
		}

		public virtual void OnFormShown() {}		

		public override void Refresh()
		{
			// Visibility is updated first because SetSize places only visible buttons.
			this.Buttons.ForEach(button => button.UpdateVisibility());
			this.SetSize();
			// The strip follows, so a form's button made visible (the VD's) is not cut off.
			this.uiDispatcher?.SetSize();
			base.Refresh();
		}
		
		/// <summary>
		/// The caption box shows the document's caption again, e.g. the number a new document got
		/// when it was saved.
		/// </summary>
		public void UpdateCaption()
		{
			if (this.captionTextBox == null) return;
			this.captionTextBox.Text = this.Caption;
			this.Refresh();
		}

		/// <summary>
		/// The new button starts inactive and hidden. The form's LogicValidateFinished event is
		/// forwarded to the main form through PerformLogicValidateFinished.
		/// </summary>
		public PackegeManagerDispatcherItemButton RegisterForm(MuitineDocumentUiModelForm form, Func<bool> isFormAvailable)
		{
			var container = this.Control as IUiContainer;
			PackegeManagerDispatcherItemButton button = null;

			try
			{
				container.SuspendDrawing();
				button = new PackegeManagerDispatcherItemButton(this, form, isFormAvailable);
				this.buttons.Add(button);
				form.LogicValidateFinished += PerformLogicValidateFinished;

				container.AddControl(button.Control);
				button.IsActive = false;
				button.Control.Visible = button.IsActive;
				this.SetSize();
			}
			finally
			{
				container.ResumeDrawing();
			}

			return button;
		}

		/// <summary>
		/// Finds the button by form reference and removes it and its control; does nothing if no
		/// button matches.
		/// </summary>
		public void UnregisterForm(IUiForm form)
		{
			var container = ((IUiContainer)this.Control);
	
			try
			{
				var button = this.buttons.FirstOrDefault(item => item.Form == form);
				if (button != null)
				{
					buttons.Remove(button);
					container.RemoveControl(button.Control);
				}
			}
			finally
			{
				container.ResumeDrawing();
			}
		}

		internal void AdjustFormLocation()
		{
			foreach (var button in this.buttons)
				button.AdjustFormLocation();
		}

		/// <summary>
		/// Returns true on every path. Its effect is notMoveToArchive, which is set when there is
		/// no data source, preparation was canceled or CanSave is false.
		/// </summary>
		internal bool CanCloseForm()
		{
			bool result = true;
			if (this.DataSource == null || DataSource.IsPrepareDataCanceled)
			{
				this.notMoveToArchive = true;
				result = true;
			}
			else if (DataSource.CanSave == false)
				this.notMoveToArchive = true;
			else
				this.notMoveToArchive = false;
			return result;
		}

		internal void InitializeAndShowForm(UiModelForm candidate, object sender)
		{
			var button = this.buttons.FirstOrDefault(item => item.Form == candidate);
			if (button == null) return;

			button.InitializeAndShowForm(sender);
		}

		/// <summary>
		/// Async void, so callers carry on before ReloadForm finishes. AfterUpdateFormsAction runs
		/// after the reload, or at once on the path that only updates the forms' controls.
		/// </summary>
		internal async void UpdateForms(bool mustReload = false)
		{
			if (mustReload == true)
			{
				BeforeUpdateFormsAction();
				await this.DataSource.ReloadForm();
			}
			else
				this.buttons.Select(item => item.Form).ToList().ForEach(item =>{
					if(item.ControlsDispatcher!=null) 
						item.ControlsDispatcher.Update(false);
				});
			
			AfterUpdateFormsAction();
		}

		protected virtual void BeforeUpdateFormsAction()
		{
		}
		
		protected virtual void AfterUpdateFormsAction()
		{
		}

		/// <summary>
		/// Initializes the form with this item's factory before registering it; a null form
		/// registers nothing.
		/// </summary>
		protected PackegeManagerDispatcherItemButton AddDocumentForm(MuitineDocumentUiModelForm documentForm)
		{
			if (documentForm == null) return null;
			documentForm.Initialize(this.Factory);
			return this.RegisterForm(documentForm, documentForm.IsFormAvailable);
		}

		protected override void ConfigureControl()
		{
			var container = (IUiContainer)this.Control;

			// The border and caption box exist only in package mode or with additional documents.
			// Otherwise captionTextBox stays null and SetSize starts the buttons at top 0.
			if (uiDispatcher.IsPackageMode || uiDispatcher.HasAdditionalDocuments)
			{
				this.Control.UiBorderStyle = Klevas.Core.Controls.UiBorderStyle.Single;
				this.Control.UiMargin = new UiPadding(2, 0, 2, 0);

				this.captionTextBox = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
				this.captionTextBox.Text = this.Caption;
				container.AddControl(this.captionTextBox);
			}
			this.Control.AutoSize = false;
			InitializeActivityIndicator();
			this.Refresh();
		}


		protected override IUiControl CreateControl()
		{
			return this.Factory.UserInterface.Containers.Panel;
		}

		public void FullUpdate(bool isFullViewStateUpdate = true)
		{			
			this.Buttons?.ForEach(button => button?.Form?.ControlsDispatcher?.Update(isFullViewStateUpdate));
		}

		private void PerformLogicValidateFinished(MuitineDocument document)
		{
			this.uiDispatcher.MainForm.PerformLogicValidateFinished(document);
		}

		/// <summary>
		/// Caption at (2,2), then visible buttons left to right with 1 px gaps. Example: left
		/// margin 2, right margin 2, caption bottom 20, two buttons 50 wide and 24 high. Top is 21,
		/// lefts are 2 and 53, and left ends at 104. Height is 45+4=49 and width is max(caption
		/// width, 104)+4.
		/// </summary>
		internal void SetSize()
		{
			int height = 0;
			int width = 0;
			int left = this.Control?.UiMargin.Left ?? 0;

			int top = 0;

			if (this.captionTextBox != null)
			{
				this.captionTextBox.Location = new System.Drawing.Point(2, 2);
				top = captionTextBox.Bottom + 1;
			}

			foreach (PackegeManagerDispatcherItemButton button in buttons)
				if (button.Control != null && button.IsVisible)
				{
					button.Control.Location = new System.Drawing.Point(left, top);
					left = left + button.Control.Width + 1;
				}

			if (this.buttons?.Count > 0)
			{
				height = this.buttons.Max(item => item?.Control?.Bottom ?? 0) + 4;
				// When no button is visible, left still equals the margin, so the first button's
				// width is used instead.
				width = (left == this.Control?.UiMargin.Left) ? (this.buttons?.FirstOrDefault()?.Control?.Width ?? 0) : left;
			}

			if (this.captionTextBox != null)
				width = System.Math.Max(captionTextBox?.Width ?? 0, width);

			width = width + (this.Control?.UiMargin.Left ?? 0) + (this.Control?.UiMargin.Right ?? 0);

			if (this.Control != null)
				this.Control.Size = new System.Drawing.Size(width, height);
		}

		/// <summary>
		/// Off the UI thread it re-invokes itself on the main form and blocks until that call
		/// completes. On the UI thread it shows the form modally, and OK clears Cancel while any
		/// other result sets it.
		/// </summary>
		protected void ShowRequestForm(Func<UiModelForm> formGetter, DataSourceEventArgs eventArgs)
		{
			if (Klevas.Core.Application.UiSystem.MainForm?.InvokeRequired == true)
			{
				var result = Klevas.Core.Application.UiSystem.MainForm.BeginInvoke(new Action<Func<UiModelForm>, DataSourceEventArgs>(ShowRequestForm), new object[] { formGetter, eventArgs });
				result.AsyncWaitHandle.WaitOne();
			}
			else
			{				
				if (Klevas.Core.Application.UiSystem.ShowDialog(() =>
				{
					var documentForm = formGetter.Invoke();
					IUiForm uiForm = (IUiForm)documentForm.GetControl();
					return uiForm;
				}) == UiDialogResult.OK)
					eventArgs.Cancel = false;
				else
					eventArgs.Cancel = true;
			}
		}

		/// <summary>
		/// Uses the same marshal-and-wait pattern as ShowRequestForm, then runs the action on the
		/// UI thread.
		/// </summary>
		protected void ShowNativeForm(Action<DataSourceEventArgs> action, DataSourceEventArgs eventArgs)
		{
			if (Klevas.Core.Application.UiSystem.MainForm?.InvokeRequired == true)
			{
				var result = Klevas.Core.Application.UiSystem.MainForm.BeginInvoke(new Action<Action<DataSourceEventArgs>, DataSourceEventArgs>(ShowNativeForm), new object[] { action, eventArgs });
				result.AsyncWaitHandle.WaitOne();
			}
			else
			{
				action.Invoke(eventArgs);
			}
		}

		protected void ShowPickerForm(Func<UiModelForm> formGetter, DataSourceEventArgs eventArgs)
		{
			if (Klevas.Core.Application.UiSystem.MainForm?.InvokeRequired == true)
			{
				// Off-thread calls go to ShowRequestForm, whose dialog and Cancel rule match this
				// method's own UI-thread branch.
				var result = Klevas.Core.Application.UiSystem.MainForm.BeginInvoke(new Action<Func<MuitineEditForm>, DataSourceEventArgs>(this.ShowRequestForm), new object[] { formGetter, eventArgs });
				result.AsyncWaitHandle.WaitOne();
			}
			else
			{
				if (Klevas.Core.Application.UiSystem.ShowDialog(() =>
				{
					var documentForm = formGetter.Invoke();
					IUiForm uiForm = (IUiForm)documentForm.GetControl();
					return uiForm;
				}) == UiDialogResult.OK)
				{
					eventArgs.Cancel = false;
				}
				else
					eventArgs.Cancel = true;
			}
		}

		public static void ShowWarning(string message, string caption, UiMessageBoxIcon icon)
		{
			if (Klevas.Core.Application.UiSystem.MainForm?.InvokeRequired == true)
			{
				var result = Klevas.Core.Application.UiSystem.MainForm.BeginInvoke(new Action<string, string, UiMessageBoxIcon>(ShowWarning), new object[] { message, caption, icon  });
				result.AsyncWaitHandle.WaitOne();
			}
			else
				UiWarnBox.Show(message, Klevas.Lang.GetString("DDS_CMD_OK"), caption, icon, false);
		}

		public static void ShowQuestionWarning(QuestionEventArgs eventArgs)
		{
			if (Klevas.Core.Application.UiSystem.MainForm?.InvokeRequired == true)
			{
				var result = Klevas.Core.Application.UiSystem.MainForm.BeginInvoke(new Action<QuestionEventArgs>(ShowQuestionWarning), new object[] { eventArgs });
				result.AsyncWaitHandle.WaitOne();
			}
			else
			{
				var answer = UiWarnBox.Show(eventArgs.Message, eventArgs.ButtonsText, eventArgs.Caption, eventArgs.Icon, false);
				// Cancel is set unless UiWarnBox returns 1.
				eventArgs.Cancel = answer != 1;
			}			
		}

		public static void ShowException(Exception ex)
		{
			if (Klevas.Core.Application.UiSystem.MainForm?.InvokeRequired == true)
			{
				var result = Klevas.Core.Application.UiSystem.MainForm.BeginInvoke(new Action<Exception>(ShowException), new object[] { ex });
				result.AsyncWaitHandle.WaitOne();
			}
			else
				UiExceptionBox.Show(ex);
		}

		/// <summary>
		/// Looks up a public method of that name on the active form's runtime type and calls it
		/// with no arguments; an unknown name does nothing.
		/// </summary>
		public void TriggerAndInvokeMethod(string actionName)
		{
			var methodInfo = this.ActiveForm.GetType().GetMethod(actionName);
			if (methodInfo != null)
				methodInfo.Invoke(this.ActiveForm, new object[] { });
		}

		/// <summary>
		/// Act if managerItem is active is it is a in good state
		/// </summary>
		internal virtual void MarkActiveGood()
		{
		}

		#region IDisposable implementation
		private bool isDisposed = false;

		/// <summary>
		/// managerItem is disposed only on the first call with disposing true, but base.Dispose
		/// runs on every call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!isDisposed)
			{
				if (disposing)
				{
					this.managerItem.Dispose();
				}
			}
			isDisposed = true;
			base.Dispose(disposing);
		}

		#endregion
	}
}
