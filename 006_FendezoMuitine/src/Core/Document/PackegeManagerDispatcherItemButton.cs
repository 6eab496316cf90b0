using Fendezo.Klevas.Core.Controls;
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// The button of one form of a package document: a click shows that form in the package
    /// window (creating it the first time) and marks the button active.
    /// </summary>
    public class PackegeManagerDispatcherItemButton : IDisposable
    {
        private readonly PackageManagerUiDispacherItem item;
        private readonly Func<bool> isFormAvailable;
        private MuitineDocumentUiModelForm form;
        private IUiButtonControl control;
        private bool isActive;

        public PackegeManagerDispatcherItemButton(PackageManagerUiDispacherItem item, MuitineDocumentUiModelForm form, Func<bool> isFormAvailable)
        {
            this.item = item;
            this.form = form;
            this.isFormAvailable = isFormAvailable;
            control = item.Factory.UserInterface.Buttons.FlatButton;
            control.AutoSize = true;
            control.Text = form.Text;
            control.Click += ButtonClick;
        }

        public MuitineDocumentUiModelForm Form => form;

        public IUiControl Control => control;

        public bool IsVisible => isFormAvailable?.Invoke() ?? true;

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                if (control != null && !control.IsDisposed)
                    control.BackColor = value ? item.Factory.UserInterface.HighlightColor : SystemColors.Control;
            }
        }

        /// <summary>
        /// Shows the button's form; fits EventHandler so document events can call it.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            InitializeAndShowForm(sender);
        }

        public async Task ActivateFormAsync(object sender)
        {
            await Task.CompletedTask;
            InitializeAndShowForm(sender);
        }

        /// <summary>
        /// Creates the form's window on first use, puts it in the package window's document area
        /// and brings it to the front; the other buttons become inactive.
        /// </summary>
        public void InitializeAndShowForm(object sender)
        {
            if (form == null || !IsVisible)
                return;
            var collectionForm = item.UiDispatcher.MainForm;
            var isShown = form.UiForm != null;
            if (!isShown)
            {
                var uiForm = form.GetControl() as IUiForm;
                if (uiForm == null)
                    return;
                collectionForm.ShowDocumentForm(uiForm);
            }
            MakeActive();
            AdjustFormLocation();
            form.UiForm.Visible = true;
            form.UiForm.BringToFront();
            form.UiForm.Activate();
            // A form already shown runs its one-time focus action (a box asked for) now; a new one
            // runs it once its controls are loaded.
            if (isShown)
                form.OnFocusOnce();
            collectionForm.SetFormCaption();
            item.UiDispatcher.EnsureActiveDocumentIsVisible();
        }

        /// <summary>
        /// This button becomes the only active one of the package.
        /// </summary>
        public void MakeActive()
        {
            item.UiDispatcher.ResetActive();
            IsActive = true;
            foreach (var other in item.UiDispatcher.Documents)
                foreach (var button in other.Buttons)
                    if (button != this && button.Form?.UiForm != null)
                    {
                        // Back at its top first: Mono resets a hidden form's scroll bar but leaves its
                        // controls scrolled, so shown again it scrolled no more.
                        button.Form.UiForm.AutoScrollPosition = Point.Empty;
                        button.Form.UiForm.Visible = false;
                    }
        }

        public void ResetActive()
        {
            IsActive = false;
        }

        /// <summary>
        /// The form fills the document area of the package window.
        /// </summary>
        public void AdjustFormLocation()
        {
            var uiForm = form?.UiForm;
            var area = item.UiDispatcher.MainForm?.DocumentArea;
            if (uiForm == null || area == null)
                return;
            uiForm.Location = new Point(0, 0);
            uiForm.Size = area.Size;
        }

        public void UpdateCaption()
        {
            if (control != null && form != null)
                control.Text = form.Text;
        }

        public void UpdateVisibility()
        {
            if (control != null)
                control.Visible = IsVisible;
            // A form no longer available (the VD once removed) is not left shown: the document's
            // first form takes its place.
            if (isActive && !IsVisible)
                item.GetActiveButton()?.InitializeAndShowForm(this);
        }

        public void Dispose()
        {
            if (control != null)
            {
                control.Click -= ButtonClick;
                control.Dispose();
                control = null;
            }
            form?.UiForm?.UiClose();
            form = null;
        }
    }
}
