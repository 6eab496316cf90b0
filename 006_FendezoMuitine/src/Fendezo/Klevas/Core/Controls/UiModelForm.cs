using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Model of a window. Initialize prepares it, GetControl builds the window from the factory and
    /// hooks the On* methods to the window's events; the window is then shown through UiSystem.
    /// </summary>
    public class UiModelForm : UiModelControlsContainer, IDisposable
    {
        private bool disposed = false;

        public UiModelForm()
        {
        }

        /// <summary>
        /// Window caption.
        /// </summary>
        public virtual string Text { get; set; } = "";

        public UiFormStyle UiFormStyle { get; set; } = UiFormStyle.Normal;

        public bool ShowInTaskbar { get; set; }

        /// <summary>
        /// Escape cancels the window.
        /// </summary>
        public bool CloseOnEscape { get; set; }

        /// <summary>
        /// Size the window opens with; empty leaves the size to the content.
        /// </summary>
        public Size InitialSize { get; set; } = Size.Empty;

        /// <summary>
        /// The window opens maximized.
        /// </summary>
        public bool InitialMaximized { get; set; }

        /// <summary>
        /// The window opens centred over its owner.
        /// </summary>
        public bool AutoCenter { get; set; } = true;

        public bool IsInitialized { get; protected set; }

        /// <summary>
        /// The user changed a value since the window opened.
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Result of the last accept; AcceptAction leaves it false to keep the window open.
        /// </summary>
        public bool IsAcceptActionSuccess { get; protected set; }

        /// <summary>
        /// The window may open even when the main window already holds its most child windows.
        /// </summary>
        public virtual bool IgnoreMaxMdiChildren
        {
            get { return false; }
        }

        /// <summary>
        /// The window GetControl built.
        /// </summary>
        public IUiForm UiForm { get; private set; }

        /// <summary>
        /// The form's control, the same as UiForm.
        /// </summary>
        public IUiForm Control => UiForm;

        /// <summary>
        /// Stops the form laying its controls out until ResumeLayout.
        /// </summary>
        public void SuspendLayout()
        {
            UiForm?.SuspendLayout();
        }

        public void ResumeLayout(bool performLayout = true)
        {
            UiForm?.ResumeLayout(performLayout);
        }

        public IUiControl AcceptButton { get; set; }

        public IUiControl CancelButton { get; set; }

        public IUiModelController Controller { get; protected set; }

        public object DataSource
        {
            get { return Controller?.OrmDataRow; }
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            IsInitialized = true;
        }

        /// <summary>
        /// Sets the controller. isFromBase tells that Initialize(Factory) already ran for this
        /// form, so the components are not prepared twice.
        /// </summary>
        public virtual void Initialize(IUiModelController controller, bool isFromBase = false)
        {
            Controller = controller;
            if (Factory == null)
                Factory = controller.Factory;
            if (!isFromBase)
                InitializeComponent();
            IsInitialized = true;
        }

        /// <summary>
        /// Sets the controller as Initialize(controller, isFromBase) does. The window shows no
        /// messages of its own when the row is saved, so showMessageOnStreamerOperation changes
        /// nothing.
        /// </summary>
        public void Initialize(IUiModelController controller, bool showMessageOnStreamerOperation, bool isFromBase = false)
        {
            Initialize(controller, isFromBase);
        }

        protected virtual string GetCaption()
        {
            return Text;
        }

        /// <summary>
        /// The empty window of the form's kind.
        /// </summary>
        protected virtual IUiForm CreateForm()
        {
            return Factory.UserInterface.Forms.Form;
        }

        public override IUiControl GetControl()
        {
            IUiForm form = CreateForm();
            UiForm = form;
            if (Controller != null)
                Controller.UiForm = form;
            form.Model = this;
            form.Text = GetCaption();
            form.UiFormStyle = UiFormStyle;
            form.ShowInTaskbar = ShowInTaskbar;
            form.AutoCenter = AutoCenter;
            if (!InitialSize.IsEmpty)
            {
                form.InitialSize = InitialSize;
                form.Size = InitialSize;
            }

            foreach (var control in UiControls)
                form.AddControl(control);

            if (AcceptButton != null)
                form.UiAcceptButton = AcceptButton as IUiButtonControl;
            if (CancelButton != null)
                form.UiCancelButton = CancelButton as IUiButtonControl;

            form.UiLoad += OnUiLoad;
            form.UiShown += (sender, e) => OnFormShown();
            form.UiActivated += (sender, e) => OnFormActivated();
            form.UiClosing += OnUiClosing;
            form.UiClosed += OnUiClosed;
            form.SizeChanged += (sender, e) => OnSizeChange();
            form.KeyUpped += OnFormKeyUpped;
            return form;
        }

        private void OnUiLoad(object sender, EventArgs e)
        {
            SetStyle(UiForm);
            OnFormLoad();
            OnAfterFormLoad();
        }

        private void OnUiClosing(object sender, CancelEventArgs e)
        {
            BeforeCloseAction();
        }

        private void OnUiClosed(object sender, EventArgs e)
        {
            OnFormClosed(sender, e);
            AfterFormClosed();
            Dispose();
        }

        private void OnFormKeyUpped(object sender, EventArgs e)
        {
            var args = e as KeyPressedEventArgs;
            // With a cancel button the window itself turns Escape into its click.
            if (CloseOnEscape && CancelButton == null && args != null && args.KeyPressedChar == "Escape" && !args.Control && !args.Shift && !args.Alt)
                OnCancelClick(sender, e);
        }

        /// <summary>
        /// Places and sizes the window before it is first shown.
        /// </summary>
        public virtual void SetStyle(IUiForm form)
        {
            form.AutoCenter = AutoCenter;
        }

        public virtual void OnFormLoad()
        {
        }

        /// <summary>
        /// Runs once the window finished loading, before it is shown.
        /// </summary>
        public virtual void OnAfterFormLoad()
        {
        }

        public virtual void OnFormShown()
        {
        }

        public virtual void OnFormActivated()
        {
        }

        protected virtual void OnSizeChange()
        {
        }

        public virtual void BeforeCloseAction()
        {
        }

        public virtual void OnFormClosed(object sender, EventArgs args)
        {
        }

        protected virtual void AfterFormClosed()
        {
        }

        /// <summary>
        /// Accepts the window: AcceptAction runs, and when it succeeded the window closes as
        /// accepted. AcceptEventArgs given as e reach AcceptAction.
        /// </summary>
        public virtual async void OnAcceptClick(object sender, EventArgs e)
        {
            try
            {
                await Accept(e as AcceptEventArgs ?? new AcceptEventArgs());
            }
            catch (Exception ex)
            {
                IsAcceptActionSuccess = false;
                UiExceptionBox.Show(ex);
            }
        }

        protected async System.Threading.Tasks.Task Accept(AcceptEventArgs args)
        {
            IsAcceptActionSuccess = true;
            await AcceptAction(args);
            if (IsAcceptActionSuccess && !args.Cancel && UiForm != null && !UiForm.IsDisposed)
            {
                IsChanged = false;
                UiForm.UiDialogResult = UiFormResult.OK;
                Close();
            }
        }

        protected virtual async System.Threading.Tasks.Task AcceptAction(AcceptEventArgs args)
        {
            await AcceptAction();
        }

        /// <summary>
        /// Saves the controller, unless a check already failed the accept, then runs the window's
        /// save handlers; the accept succeeds when both did.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task AcceptAction()
        {
            if (!IsAcceptActionSuccess || Controller == null)
                return;
            await Controller.Save();
            IsAcceptActionSuccess = Controller.IsSaveActionSuccess;
            if (!IsAcceptActionSuccess || UiForm == null)
                return;
            // The window's save handlers run on the saved values; one that throws refuses the
            // accept.
            try
            {
                UiForm.PerformSave();
            }
            catch (Exception ex)
            {
                IsAcceptActionSuccess = false;
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// The records chosen in a picker window.
        /// </summary>
        public virtual List<DataRow> ChoosenRecords { get; set; }

        /// <summary>
        /// A record was chosen in a picker window: the window is accepted.
        /// </summary>
        public virtual void OnRecordChooseEvent(object sender, EventArgs e)
        {
            OnAcceptClick(sender, e);
        }

        /// <summary>
        /// What the opener handed to the window, for example the item to show first.
        /// </summary>
        public object PassedParameters { get; set; }

        /// <summary>
        /// Applies parameters given as text to the window; windows that take any override it.
        /// </summary>
        public virtual void SetControlParameters(string parameters)
        {
        }

        /// <summary>
        /// Prints what the window shows; windows that can print override it.
        /// </summary>
        public virtual void Print()
        {
        }

        /// <summary>
        /// Closes the window as cancelled.
        /// </summary>
        public virtual void OnCancelClick(object sender, EventArgs e)
        {
            if (UiForm == null || UiForm.IsDisposed)
                return;
            UiForm.UiDialogResult = UiFormResult.Cancel;
            Close();
        }

        public virtual void Close()
        {
            UiForm?.UiClose();
        }

        public virtual void Refresh()
        {
            Controller?.UpdateScreenElements();
            UiForm?.Refresh();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                UiControls.Clear();
                AcceptButton = null;
                CancelButton = null;
            }
            disposed = true;
        }
    }
}
