/*
 * Creates and styles the UI controls of a customs document group. Bound fields, captions, view
 * text boxes and buttons get the document's default font, zero margins and no border, and they
 * turn read-only when the document cannot be saved. Editable bound controls get enter, leave and
 * enable-change handlers that go through UpdateBindableControl into PerformBindableControlView,
 * which chooses a background colour. Entering and leaving document items records the active and
 * last active item on the document, and refreshes the main menu when focus moves between items
 * whose IsFromBis differs.
 */
namespace Fendezo.Muitine.Core.Document
{
    using Fendezo.Framework.Core.Documents;
    using Fendezo.Klevas.Core;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Orm;
    using Fendezo.Muitine.Core.Controls;
    using Fendezo.Muitine.Customs.BD;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;

    public class MuitineDocumentUiModelController<T> : MuitineUiModelController<T> where T : DocumentGroup, new()
    {
        /// <summary>
        /// The base can make this true, and so can a document that exists and reports CanSave
        /// false. A missing data source or document counts as savable, which leaves the decision to
        /// the base alone.
        /// </summary>
        public override bool IsReadOnly => !((dataSource as DocumentGroup)?.Document?.CanSave ?? true) || base.IsReadOnly;

        public MuitineDocumentUiModelController()
        {
            IsValidationEnabled = true;
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // Stays null when the data source is not a DocumentGroup or has no document, because
            // of the null-conditional chain.
            DocumentFont = (dataSource as DocumentGroup)?.Document?.GetDocumentDefaultFont();
        }

        public MuitineDocumentUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
            IsValidationEnabled = true;
        }

        public override IUiControl GetUiControl(Func<IUiControl> controlGetter, Size size)
        {
            var control = base.GetUiControl(controlGetter, size);
            control.UiMargin = new UiPadding(0);
            control.UiPadding = new UiPadding(0);
            control.UiBorderStyle = UiBorderStyle.None;
            return control;
        }

        public override IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter, System.Drawing.Size size, bool attachEnterEvents = true, Func<object, object> sourceGetter = null)
        {
            var control = base.GetBindableControl(dataSource, fieldName, controlGetter, size, true, sourceGetter);
            if (control == null)
                return null;

            control.Font = DocumentFont;
            // Editable controls get the default back colour and handlers that recolour them on
            // enter, leave and enable change. Read-only controls are only marked ReadOnly and get
            // no handlers.
            if (!IsReadOnly)
            {
                control.BackColor = DefaultBackColor;
                if (attachEnterEvents)
                {
                    control.Enter += (sender, e) => UpdateBindableControl(UpdateBindableControlMode.Enter, control, this);
                    control.Leave += (sender, e) => UpdateBindableControl(UpdateBindableControlMode.Leave, control, this);
                }
                control.EnabledChanged += (sender, e) => UpdateBindableControl(UpdateBindableControlMode.EnableChanged, control, this);
            }
            else
            {
                control.ReadOnly = true;
            }
            control.AutoSize = false;
            return control;
        }

        protected override void OnDocumentItemEnter(IDocumentItem documentItem)
        {
            var document = ((DocumentGroup)base.DataSource).Document;
            if (document == null) return;
            document.ActiveDocumentItem = documentItem;
            // Items that are not an IDocument count as false. For example, leaving a plain field
            // and then entering a document whose IsFromBis is true schedules a menu refresh, while
            // moving between two such documents does not.
            bool currentIsFromBis = (documentItem as IDocument)?.IsFromBis ?? false;
            bool previousIsFromBis = (document.LastActiveDocumentItem as IDocument)?.IsFromBis ?? false;
            if (currentIsFromBis != previousIsFromBis)
                Klevas.Core.Application.UiSystem.StartNew(() => Klevas.Core.Application.UiSystem.MainForm.RefreshMenu());
        }

        protected override void OnDocumentItemLeave(IDocumentItem documentItem)
        {
            var document = ((DocumentGroup)base.DataSource).Document;
            if (document == null) return;
            // The item stored here is what the next OnDocumentItemEnter compares against to decide
            // whether the menu needs a refresh.
            document.LastActiveDocumentItem = documentItem;
            document.ActiveDocumentItem = null;
        }

        protected override void PerformBindableControlView(UpdateBindableControlMode mode, IUiBindableControl control, IDocument document)
        {
            base.PerformBindableControlView(mode, control, document);
            // Controls with a transparent back colour, such as the captions from
            // GetDocumentCaption, keep it and are never recoloured.
            if(control.BackColor == Color.Transparent)
                return;

            Color activeControlColor = ActiveBackColor;
            Color deactiveControlColor = DefaultBackColor;
            // Error colours apply to every enabled control while the document has any validation
            // error, not only to the field that caused it.
            if (document.ValidationResults.HasErrors && control.Enabled)
            {
                activeControlColor = ActiveErrorBackColor;
                deactiveControlColor = DefaultErrorBackColor;
            }

            // Read-only takes precedence over the mode. Otherwise Enter uses the active colour,
            // Leave and EnableChanged use the inactive one, and disabled controls get the disabled
            // colour.
            if (control.ReadOnly)
            {
                control.BackColor = DisabledBackColor;
            }
            else
                if (mode == UpdateBindableControlMode.Enter)
                    control.BackColor = control.Enabled ? activeControlColor : DisabledBackColor;
                else
                    control.BackColor = control.Enabled ? deactiveControlColor : DisabledBackColor;
        }

        public override IUiBindableControl GetDocumentViewTextBox(IDocument dataSource, int fontSize = 0, int width = 0, bool alignRight = false, Func<object, object> sourceGetter = null)
        {
            try
            {
                // isViewMode is set only for the duration of the base call. The finally block
                // resets it even if that call throws.
                isViewMode = true;
                return base.GetDocumentViewTextBox(dataSource, fontSize, width, alignRight, sourceGetter);
            }
            finally
            {
                isViewMode = false;
            }
        }

        public override IUiControl GetButton(string caption, Action action, Size size)
        {
            return GetButton(caption, action, size, 8);
        }

        public IUiControl GetButton(string caption, Action action, Size size, int fontSize, Func<bool> isVisible = null)
        {
            // Built through GetUiControl, so the button also gets zero margin and padding and no
            // border.
            var button = GetUiControl(() => Factory.UserInterface.Buttons.OperationButton, size) as IUiBindableControl;
            button.Click += (sender, e) => { action.Invoke(); };
            button.Text = caption;
            button.MaximumSize = new Size(0, 0);
            button.MinimumSize = new Size(0, 0);
            button.Font = new Font(DocumentFont.Name, 8);
            if (isVisible != null)
                button.Visible = isVisible.Invoke();
            // On a read-only document the button stays visible but is disabled, so its action
            // cannot run.
            if (IsReadOnly)
                button.Enabled = false;
            return button;
        }

        public override IUiControl GetDocumentCaption(string caption, int fontSize = 0, int width = 0, Func<bool> isVisible = null)
        {
            var result = base.GetDocumentCaption(caption, fontSize, width) as IUiBindableControl;
            result.BackColor = Color.Transparent;
            // A fontSize of 0 means the document font as it is. Any other value keeps the document
            // font's name and uses that size.
            if (fontSize == 0)
                result.Font = DocumentFont;
            else
                result.Font = new Font(DocumentFont?.Name, fontSize);
            result.Text = caption;
            if (isVisible != null)
                result.Visible = isVisible.Invoke();
            return result;
        }

        /// <summary>
        /// Returns null when the control, its root container, or a MuitineDocumentUiModelForm model
        /// on that root is missing.
        /// </summary>
        protected PackageManagerUiDispacherItem GetUiDispatcherItem(IUiControl sender) => (sender?.GetRootContainer()?.Model as MuitineDocumentUiModelForm)?.DispacherItem;
    }
}
