using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Document;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Core.Controls
{
    /// <summary>
    /// Controller of a Muitine row: builds the controls bound to document items (GetDocument...),
    /// colours them by focus, read-only and validation state, and tells the form which item has
    /// the focus.
    /// </summary>
    public class MuitineUiModelController<T> : UiModelController<T>, IMuitineControlsFactory where T : IOrmDataRow, new()
    {
        /// <summary>
        /// Set while a view (read-only display) control is being built.
        /// </summary>
        protected bool isViewMode;

        private Color defaultBackColor = SystemColors.Window;

        /// <summary>
        /// Controls and pickers bound through a source getter; ChangeDataSource re-binds them.
        /// </summary>
        private readonly List<IUiBindableControl> reboundControls = new List<IUiBindableControl>();
        private readonly List<MuitineUiModelPickerDescriptor> reboundPickers = new List<MuitineUiModelPickerDescriptor>();

        public MuitineUiModelController()
        {
        }

        public MuitineUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
            // A part of a declaration is kept when the declaration is saved, not as a row of its own;
            // a controller whose controls turned row saving off (a message being composed) keeps it off.
            if (dataSource is DocumentGroup part && part.Bd != null && part.Bd != part)
                IsDatabaseRowEditMode = false;
        }

        /// <summary>
        /// Raised when the document changed state (OnDocumentStateChanged), so the forms refresh.
        /// </summary>
        public event EventHandler DocumentStateChanged;

        /// <summary>
        /// Raised with an item (sender) whose tab stop or visibility changed, and a
        /// CancelEventArgs the form may cancel.
        /// </summary>
        public event EventHandler TabStopRefresh;

        /// <summary>
        /// Raised when a validation error of the controller's fields should be shown to the user.
        /// </summary>
        public event EventHandler ShowValidationErrorMessage;

        /// <summary>
        /// Items validate and show their errors when the user leaves their control.
        /// </summary>
        public bool IsValidationEnabled { get; set; }

        /// <summary>
        /// Font of the document's controls; null means the factory's default font.
        /// </summary>
        public Font DocumentFont { get; set; }

        public Color ActiveBackColor => Factory.UserInterface.HighlightColor;

        public Color DefaultBackColor
        {
            get { return defaultBackColor; }
            set { defaultBackColor = value; }
        }

        public Color DisabledBackColor => SystemColors.Control;

        public Color ActiveErrorBackColor => Color.LightSalmon;

        public Color DefaultErrorBackColor => Color.MistyRose;

        protected Font ControlFont => DocumentFont ?? Factory.Metrics.DefaultFont;

        #region Controls

        public virtual IUiControl GetUiControl(Func<IUiControl> controlGetter, Size size)
        {
            var control = controlGetter();
            if (control == null)
                return null;
            control.Font = ControlFont;
            SetSize(control, size);
            return control;
        }

        /// <summary>
        /// A control bound to fieldName of dataSource (or of what sourceGetter gives for the
        /// controller's row). With attachEnterEvents the document is told when its item gets or
        /// loses the focus.
        /// </summary>
        public virtual IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter, Size size, bool attachEnterEvents = true, Func<object, object> sourceGetter = null)
        {
            var control = controlGetter();
            if (control == null)
                return null;
            control.Font = ControlFont;
            if (sourceGetter != null)
            {
                control.BindingObjectGetter = sourceGetter;
                control.SetBinding(sourceGetter(DataSource), fieldName);
                reboundControls.Add(control);
            }
            else
                control.SetBinding(dataSource, fieldName);
            SetSize(control, size);
            if (attachEnterEvents)
            {
                control.Enter += (sender, e) =>
                {
                    if (control.BindingObject is IDocumentItem item)
                        OnDocumentItemEnter(item);
                };
                control.Leave += (sender, e) =>
                {
                    if (control.BindingObject is IDocumentItem item)
                    {
                        OnDocumentItemLeave(item);
                        if (IsValidationEnabled)
                            ShowItemValidation(control, item);
                    }
                };
            }
            return control;
        }

        /// <summary>
        /// A control bound to the member fieldName of the controller's row.
        /// </summary>
        public IUiBindableControl GetBindableControl(string fieldName, Func<IUiBindableControl> controlGetter, Size size)
        {
            return GetBindableControl(DataSource, fieldName, controlGetter, size);
        }

        /// <summary>
        /// A control of width by height bound to the member fieldName of the controller's row.
        /// </summary>
        public IUiBindableControl GetBindableControl(string fieldName, Func<IUiBindableControl> controlGetter, int width, int height, bool attachEnterEvents)
        {
            return GetBindableControl(DataSource, fieldName, controlGetter, new Size(width, height), attachEnterEvents);
        }

        /// <summary>
        /// A control bound to fieldName of dataSource, in the control's own size.
        /// </summary>
        public IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter)
        {
            return GetBindableControl(dataSource, fieldName, controlGetter, Size.Empty);
        }

        /// <summary>
        /// A control bound to the Value of a document item.
        /// </summary>
        protected IUiBindableControl GetDocumentControl(IDocument dataSource, Func<IUiBindableControl> controlGetter, int fontSize, int width, Func<object, object> sourceGetter = null, int height = 0)
        {
            var control = GetBindableControl(dataSource, "Value", controlGetter, new Size(width, height), true, sourceGetter);
            if (control == null)
                return null;
            if (fontSize > 0)
                control.Font = new Font(ControlFont.FontFamily, fontSize);
            var documentItem = (sourceGetter != null ? sourceGetter(DataSource) : dataSource) as IDocumentItem;
            if (documentItem != null)
            {
                control.TabStop = documentItem.TabStop;
                control.Visible = documentItem.IsVisible;
            }
            if (IsReadOnly || isViewMode || (documentItem != null && !documentItem.IsEditable))
                control.ReadOnly = true;
            return control;
        }

        public IUiBindableControl GetDocumentTextBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null,
            int maxCharacters = 0, int wigth = 0, int MaxLength = 0, int fieldLengthForControl = 0, int hMin = 0, int wDefault = 0, int labelWidth = 0, int rowLenght = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.TextBoxes.TextBox, fontSize,
                FirstSet(width, wigth, wDefault, fieldLengthForControl, rowLenght), sourceGetter, hMin);
            SetMaxLength(control, dataSource, FirstSet(maxCharacters, MaxLength));
            return control;
        }

        public IUiBindableControl GetDocumentDisplayLengthTextBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null,
            int wigth = 0, int labelWidth = 0, int rowLenght = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.TextBoxes.TextBox, fontSize, FirstSet(width, wigth, rowLenght), sourceGetter);
            SetMaxLength(control, dataSource, 0);
            return control;
        }

        public IUiBindableControl GetDocumentUpperCaseTextBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null, int maxCharacters = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.TextBoxes.UpperCaseTextBox, fontSize, width, sourceGetter);
            SetMaxLength(control, dataSource, maxCharacters);
            return control;
        }

        public IUiBindableControl GetDocumentNumberTextBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null,
            int maxCharacters = 0, int wigth = 0, int digits = -1, int maxLength = 0, int labelWidth = 0, int rowLenght = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.NumberBoxes.NumberWithCommaTextBox, fontSize, FirstSet(width, wigth, rowLenght), sourceGetter);
            if (control is IUiBindableNumberTextBox numberBox && digits >= 0)
                numberBox.DecimalDigits = digits;
            SetMaxLength(control, dataSource, FirstSet(maxCharacters, maxLength));
            return control;
        }

        public IUiBindableControl GetDocumentIntegerTextBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null,
            int maxCharacters = 0, int wigth = 0, int labelWidth = 0, int rowLenght = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.NumberBoxes.IntegerTextBox, fontSize, FirstSet(width, wigth, rowLenght), sourceGetter);
            SetMaxLength(control, dataSource, maxCharacters);
            return control;
        }

        /// <summary>
        /// A text box with an edit mask ("9999.99.99"); decimals sets the digits of a number
        /// mask.
        /// </summary>
        public IUiBindableControl GetDocumentFormattedTextBox(IDocument dataSource, string mask, bool alignRight = false, int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null, int decimals = -1)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.TextBoxes.MaskedTextBox, fontSize, width, sourceGetter);
            if (control is IUiBindableTextBox textBox && !string.IsNullOrEmpty(mask))
            {
                var fullMask = mask;
                if (decimals > 0)
                    fullMask = mask + "." + new string('#', decimals);
                textBox.SetMask(fullMask);
            }
            return control;
        }

        public IUiBindableControl GetDocumentEditBox(IDocument dataSource, int fontSize = 0, int width = 0, int height = 0,
            int MaxLength = 0, int rowsLength = 0, int fieldLengthForControl = 0, int minimalHeight = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.TextBoxes.EditBox, fontSize, FirstSet(width, fieldLengthForControl), null, FirstSet(height, minimalHeight));
            SetMaxLength(control, dataSource, MaxLength);
            return control;
        }

        public virtual IUiBindableControl GetDocumentViewTextBox(IDocument dataSource, int fontSize = 0, int width = 0, bool alignRight = false, Func<object, object> sourceGetter = null)
        {
            var wasViewMode = isViewMode;
            try
            {
                isViewMode = true;
                var control = GetDocumentControl(dataSource, () => Factory.UserInterface.TextBoxes.ViewTextBox, fontSize, width, sourceGetter);
                if (control != null)
                    control.ReadOnly = true;
                return control;
            }
            finally
            {
                isViewMode = wasViewMode;
            }
        }

        /// <summary>
        /// A view text box of the given height.
        /// </summary>
        public IUiBindableControl GetDocumentViewTextBox(IDocument dataSource, int? height)
        {
            var control = GetDocumentViewTextBox(dataSource);
            if (control != null && height.HasValue && height.Value > 0)
                control.Height = height.Value;
            return control;
        }

        /// <summary>
        /// A view box of a number shown with the given decimal digits.
        /// </summary>
        public IUiBindableControl GetDocumentViewTextBox(IDocument dataSource, int? digits, int? maxLength)
        {
            var control = GetDocumentViewTextBox(dataSource);
            if (control is IUiBindableNumberTextBox numberBox && digits.HasValue && digits.Value >= 0)
                numberBox.DecimalDigits = digits.Value;
            if (control != null && maxLength.HasValue && maxLength.Value > 0)
                control.MaxLength = maxLength.Value;
            return control;
        }

        /// <summary>
        /// A view text box that the user may edit when readOnly is false; hMin is its least
        /// height.
        /// </summary>
        public IUiBindableControl GetDocumentViewTextBox(IDocument dataSource, bool? readOnly, int? hMin = null)
        {
            var control = GetDocumentViewTextBox(dataSource);
            if (control == null)
                return null;
            if (readOnly == false && !IsReadOnly)
                control.ReadOnly = false;
            if (hMin.HasValue && hMin.Value > 0 && control.Height < hMin.Value)
                control.Height = hMin.Value;
            return control;
        }

        /// <summary>
        /// A view text box; inlineForm shows it without a border, as text of the form.
        /// </summary>
        public IUiBindableControl GetDocumentViewTextBox(IDocument dataSource, int fontSize, int width, bool? inlineForm)
        {
            var control = GetDocumentViewTextBox(dataSource, fontSize, width);
            if (control != null && inlineForm == true)
                control.UiBorderStyle = UiBorderStyle.None;
            return control;
        }

        public IUiBindableControl GetDocumentDateBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<bool> isVisible = null, Func<object, object> sourceGetter = null, int wigth = 0, Func<bool> visible = null)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.DateTimeBoxes.DateTextBox, fontSize, FirstSet(width, wigth), sourceGetter);
            SetVisibility(control, isVisible ?? visible);
            return control;
        }

        public IUiBindableControl GetDocumentDateTimeBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<bool> isVisible = null)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.DateTimeBoxes.SimpleDateTimeTextBox, fontSize, width);
            SetVisibility(control, isVisible);
            return control;
        }

        public IUiBindableControl GetDocumentCheckBox(IDocument dataSource, int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null, int rowTop = 0, int wigth = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.CheckBoxes.CheckBox, fontSize, FirstSet(width, wigth), sourceGetter);
            if (control != null && rowTop > 0)
                control.UiMargin = new UiPadding(control.UiMargin.Left, rowTop, control.UiMargin.Right, control.UiMargin.Bottom);
            return control;
        }

        public IUiBindableControl GetDocumentButtonCheckBox(IDocument dataSource, int fontSize = 0, int width = 0)
        {
            return GetDocumentControl(dataSource, () => Factory.UserInterface.CheckBoxes.ButtonCheckBox, fontSize, width);
        }

        /// <summary>
        /// A check box that takes the width of its caption.
        /// </summary>
        public IUiBindableControl GetDocumentResizableCheckBox(IDocument dataSource, int fontSize = 0, int width = 0)
        {
            var control = GetDocumentControl(dataSource, () => Factory.UserInterface.CheckBoxes.CheckBox, fontSize, width);
            if (control != null && width == 0)
                control.AutoSize = true;
            return control;
        }

        public IUiBindableControl GetDocumentRadioButton(IDocument dataSource, string[] captions, int fontSize = 0, int width = 0, int pWidth = 0)
        {
            var control = GetDocumentControl(dataSource, () =>
            {
                var optionGroup = Factory.UserInterface.OptionGroups.OptionGroup;
                // A document's option is numbered from 1: the first caption is 1 (the import's TAB,
                // box 44's unused line, the security flag's default).
                optionGroup.SelectionStart = 1;
                if (captions != null)
                    foreach (var caption in captions)
                        optionGroup.Add(caption);
                return optionGroup;
            }, fontSize, FirstSet(width, pWidth));
            return control;
        }

        /// <summary>
        /// A picker for a reference item: a text box with a button opening the reference list; name
        /// names the control. The list keeps the reference list's rows, columns and the field's
        /// order, so source, isAutoGenerateColumns and sortExpression change nothing.
        /// </summary>
        public IUiBindableControl GetDocumentPicker(IDocumentWithReference pickerField, int fontSize = 0, int width = 0, Func<bool> isVisible = null, Func<object, object> sourceGetter = null, bool ignoreIsEditable = false,
            Func<IDocumentWithReference, Func<IUiBindableControl>, Func<object, object>, Basic.Classification.ClassificationUiModelPickerDescriptor> pickerDescriptorGetter = null,
            int maxLength = 0, int listWidth = 0, bool isRequired = false, object source = null, string name = null, bool isAutoGenerateColumns = false, string sortExpression = null)
        {
            var field = pickerField ?? (sourceGetter != null ? sourceGetter(DataSource) as IDocumentWithReference : null);
            Func<IUiBindableControl> inputGetter = () =>
            {
                var textBox = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                textBox.Font = fontSize > 0 ? new Font(ControlFont.FontFamily, fontSize) : ControlFont;
                if (maxLength > 0)
                    textBox.MaxLength = maxLength;
                else if (field is DocumentItemBase<string> stringItem && stringItem.MaxLength > 0)
                    textBox.MaxLength = stringItem.MaxLength;
                return textBox;
            };
            var descriptor = pickerDescriptorGetter != null
                ? pickerDescriptorGetter(field, inputGetter, sourceGetter)
                : new Basic.Classification.ClassificationUiModelPickerDescriptor(field, inputGetter, sourceGetter);
            descriptor.Initialize(Factory);
            var control = descriptor.GetControl() as IUiBindableControl;
            if (control == null)
                return null;
            if (name != null)
                control.Name = name;
            if (sourceGetter != null)
                reboundPickers.Add(descriptor);
            SetSize(control, new Size(width, 0));
            if (field is DocumentItemBase<string> item && isRequired)
                item.LetEmptyValue = false;
            if (IsReadOnly || isViewMode || (!ignoreIsEditable && field is IDocumentItem editableItem && !editableItem.IsEditable))
                control.ReadOnly = true;
            control.Enter += (sender, e) =>
            {
                if (field is IDocumentItem documentItem)
                    OnDocumentItemEnter(documentItem);
            };
            control.Leave += (sender, e) =>
            {
                if (field is IDocumentItem documentItem)
                    OnDocumentItemLeave(documentItem);
            };
            SetVisibility(control, isVisible);
            return control;
        }

        /// <summary>
        /// A picker whose tool tip tells the kind of document expected (typeHint), when one is given.
        /// </summary>
        public IUiBindableControl GetDocumentPicker(IDocumentWithReference pickerField, string typeHint)
        {
            var control = GetDocumentPicker(pickerField);
            if (control != null && !string.IsNullOrEmpty(typeHint))
                control.ToolTipText = typeHint;
            return control;
        }

        /// <summary>
        /// A picker whose text box also calls keyUp when a key is released in it.
        /// </summary>
        public IUiBindableControl GetDocumentPicker(IDocumentWithReference pickerField, Action<object, EventArgs> keyUp, int fontSize = 0, int width = 0, Func<bool> isVisible = null, Func<object, object> sourceGetter = null)
        {
            var control = GetDocumentPicker(pickerField, fontSize, width, isVisible, sourceGetter);
            if (control != null && keyUp != null)
                control.KeyUpped += (sender, e) => keyUp(sender, e);
            return control;
        }

        public virtual IUiControl GetDocumentCaption(string caption, int fontSize = 0, int width = 0, Func<bool> isVisible = null)
        {
            var control = Factory.UserInterface.TextBoxes.CaptionTextBox;
            SetCaption(control, caption, fontSize, width);
            if (isVisible != null)
                control.Visible = isVisible();
            return control;
        }

        /// <summary>
        /// Gives the control the caption in the document's font (of fontSize when given) and the
        /// width when given, else sizes it to the caption.
        /// </summary>
        private void SetCaption(IUiControl control, string caption, int fontSize, int width)
        {
            control.Text = caption;
            control.Font = fontSize > 0 ? new Font(ControlFont.FontFamily, fontSize) : ControlFont;
            if (width > 0)
                control.Width = width;
            else
                control.AutoSize = true;
        }

        /// <summary>
        /// A caption of the given width.
        /// </summary>
        public IUiControl GetDocumentCaption(string caption, int? size)
        {
            return GetDocumentCaption(caption, 0, size ?? 0);
        }

        /// <summary>
        /// A caption of width wDefault and least height hMin, shown while visible says so.
        /// </summary>
        public IUiControl GetDocumentCaption(string caption, int? hMin, int? wDefault, Func<bool> visible = null)
        {
            var control = GetDocumentCaption(caption, 0, wDefault ?? 0, visible);
            if (hMin.HasValue && hMin.Value > 0 && control.Height < hMin.Value)
                control.Height = hMin.Value;
            return control;
        }

        public virtual IUiControl GetButton(string caption, Action action, Size size)
        {
            var button = GetUiControl(() => Factory.UserInterface.Buttons.Button, size);
            button.Text = caption;
            button.Click += (sender, e) => action?.Invoke();
            if (IsReadOnly)
                button.Enabled = false;
            return button;
        }

        /// <summary>
        /// A button of the given width and height (0 keeps the button's own).
        /// </summary>
        public IUiControl GetButton(string caption, Action action, int width = 0, int height = 0)
        {
            return GetButton(caption, action, new Size(width, height));
        }

        public IUiControl GetOperationButton(string caption, Action action, Size size, int fontSize = 8, Func<bool> isVisible = null)
        {
            var button = GetUiControl(() => Factory.UserInterface.Buttons.OperationButton, size);
            button.Text = caption;
            button.Font = new Font(ControlFont.FontFamily, fontSize);
            button.Click += (sender, e) => action?.Invoke();
            if (isVisible != null)
                button.Visible = isVisible();
            return button;
        }

        /// <summary>
        /// A picture box showing picture.
        /// </summary>
        public IUiPictureControl GetPictureContainer(Image picture)
        {
            var control = Factory.UserInterface.Pictures.PictureBox;
            control.Image = picture;
            return control;
        }

        public virtual IUiControl GetPictureButton(string caption, Image picture, Action action, Size size)
        {
            var button = GetUiControl(() => Factory.UserInterface.Buttons.PictureButton, size);
            button.Image = picture;
            button.ToolTipText = caption;
            button.Click += (sender, e) => action?.Invoke();
            return button;
        }

        /// <summary>
        /// A button sized to its caption in the document's font.
        /// </summary>
        public IUiControl GetDocumentButton(string caption, Action action, int fontSize = 0, int width = 0)
        {
            var button = Factory.UserInterface.Buttons.OperationButton;
            SetCaption(button, caption, fontSize, width);
            button.Click += (sender, e) => action?.Invoke();
            if (IsReadOnly)
                button.Enabled = false;
            return button;
        }

        public IUiControl GetLink(string caption, Action action, float fontSize = 0)
        {
            var link = Factory.UserInterface.Buttons.Link;
            link.Text = caption;
            link.Font = fontSize > 0 ? new Font(ControlFont.FontFamily, fontSize) : ControlFont;
            link.AutoSize = true;
            link.Click += (sender, e) => action?.Invoke();
            return link;
        }

        /// <summary>
        /// The classification list button (without an action; the caller attaches Click).
        /// </summary>
        public IUiControl GetPickerButton()
        {
            var button = Factory.UserInterface.Buttons.PictureWithFocus;
            button.AutoSize = false;
            var image = Fendezo.Muitine.Resources.BitmapResources.klasif1;
            image.MakeTransparent(Color.White);
            button.UiPadding = new UiPadding(2);
            button.Image = image;
            button.Size = new Size(image.Width + 4, image.Height + 4);
            if (IsReadOnly)
                button.Enabled = false;
            return button;
        }

        /// <summary>
        /// A picker that also takes text not in the reference list; listDescriptorType is the
        /// (open generic) list shown, valueChanged is called when the value changes.
        /// </summary>
        public IUiBindableControl GetDocumentFreeTextPicker(IDocumentWithReference pickerField, Func<IUiBindableControl> controlGetter, int fontSize = 0, int width = 0,
            Func<object, object> sourceGetter = null, Type listDescriptorType = null, Action<object> valueChanged = null)
        {
            var field = pickerField ?? (sourceGetter != null ? sourceGetter(DataSource) as IDocumentWithReference : null);
            Func<IUiBindableControl> inputGetter = controlGetter ?? (() =>
            {
                var textBox = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                textBox.Font = fontSize > 0 ? new Font(ControlFont.FontFamily, fontSize) : ControlFont;
                return textBox;
            });
            var descriptor = new Basic.Classification.ClassificationUiModelPickerDescriptor(field, inputGetter, sourceGetter)
            {
                UseFreeTextPicker = true,
                ListDescriptorType = listDescriptorType
            };
            descriptor.Initialize(Factory);
            var control = descriptor.GetControl() as IUiBindableControl;
            if (control == null)
                return null;
            SetSize(control, new Size(width, 0));
            if (valueChanged != null)
                control.ValueChangedEvent += sender => valueChanged(sender);
            if (IsReadOnly || isViewMode)
                control.ReadOnly = true;
            return control;
        }

        /// <summary>
        /// The small button beside a field that opens a classification list.
        /// </summary>
        public IUiControl GetClassificationLink(Action action)
        {
            var button = Factory.UserInterface.Buttons.PictureButton;
            button.Text = "...";
            button.Font = ControlFont;
            button.AutoSize = true;
            button.Click += (sender, e) => action?.Invoke();
            if (IsReadOnly)
                button.Enabled = false;
            return button;
        }

        /// <summary>
        /// A label with a remark to the user, in the controls' font.
        /// </summary>
        public IUiControl GetRemarksControl(string text)
        {
            return GetLabelControl(text);
        }

        public IUiControl GetLabelControl(string text, float fontSize = 0, Color? foreColor = null, bool makeEmbedded = true, float font_size = 0, bool defaultValue = false)
        {
            var label = Factory.UserInterface.TextBoxes.CaptionTextBox;
            label.Text = text;
            var size = fontSize > 0 ? fontSize : font_size;
            label.Font = size > 0 ? new Font(ControlFont.FontFamily, size) : ControlFont;
            if (foreColor.HasValue)
                label.ForeColor = foreColor.Value;
            label.BackColor = Color.Transparent;
            label.AutoSize = true;
            if (makeEmbedded)
                label.UiBorderStyle = UiBorderStyle.None;
            return label;
        }

        /// <summary>
        /// A captioned control: the name is the caption's text key.
        /// </summary>
        public UiModelControl GetModelControlEx(string name, Func<IUiControl> controlGetter, bool isRequired = false, bool hasCaption = true, int width = 0)
        {
            var control = controlGetter();
            var result = GetControl(name, Lang.GetString(name), control, control);
            result.HasCaption = hasCaption;
            if (width > 0)
                result.Width = width;
            if (isRequired && control is IUiBindableControl bindable)
                bindable.LetEmptyValue = false;
            return result;
        }

        /// <summary>
        /// A control without a caption: textControl edits the value, containerControl is what the
        /// form shows.
        /// </summary>
        public UiModelControl GetControl(string name, IUiControl textControl, IUiControl containerControl)
        {
            return GetControl(name, null, textControl, containerControl ?? textControl);
        }

        /// <summary>
        /// A control without a caption: control edits the value, clone is what the form shows.
        /// </summary>
        public UiModelControl GetControl(string name, IUiBindableControl control, IUiBindableControl clone)
        {
            return GetControl(name, null, control, clone ?? control);
        }

        /// <summary>
        /// A captioned control bound to the member fieldName of the controller's row.
        /// </summary>
        public virtual UiModelControl GetModelControl(string fieldName, Func<IUiBindableControl> controlGetter, int width, int height = 0, bool showCaption = true, bool hideCaption = true)
        {
            var control = GetBindableControl(DataSource, fieldName, controlGetter, new Size(width, height));
            var result = GetControl(fieldName, Lang.GetString(fieldName), control, control);
            result.HasCaption = showCaption;
            return result;
        }

        /// <summary>
        /// A captioned control whose control may grow no larger than width and height.
        /// </summary>
        public UiModelControl GetModelControl(string fieldName, Func<IUiBindableControl> controlGetter, int width, int height, bool? setMaximumWidth, bool? setMaximumHeight = null)
        {
            var result = GetModelControl(fieldName, controlGetter, width, height);
            var control = result.Control;
            if (control != null)
                control.MaximumSize = new Size(setMaximumWidth == true ? width : control.MaximumSize.Width,
                    setMaximumHeight == true ? height : control.MaximumSize.Height);
            return result;
        }

        /// <summary>
        /// A captioned text box bound to the member fieldName of the controller's row. ucWidth is
        /// the text box's width, leftMargin the room left for the caption; isValueLabel and
        /// makeNotEditable show the value without editing; displayLength limits the text to the
        /// shown width. The text boxes here have no button at their right, so rightButtonOutOfControl
        /// and rightButtonVisible change nothing.
        /// </summary>
        public UiModelControl GetTextBox(string fieldName, int width = 0, bool showCaption = true, bool isEditable = true,
            bool displayLength = false, int leftMargin = 0, int ucWidth = 0, bool isValueLabel = false, bool makeNotEditable = false,
            bool rightButtonOutOfControl = false, bool rightButtonVisible = false)
        {
            var result = GetModelControl(fieldName, () => isValueLabel ? Factory.UserInterface.TextBoxes.ViewTextBox : Factory.UserInterface.TextBoxes.TextBox,
                ucWidth > 0 ? ucWidth : width, 0, showCaption);
            if (!isEditable || makeNotEditable || isValueLabel || IsReadOnly)
                result.ReadOnly = true;
            if (leftMargin > 0 && result.Control != null)
                result.Control.UiMargin = new UiPadding(leftMargin, result.Control.UiMargin.Top, result.Control.UiMargin.Right, result.Control.UiMargin.Bottom);
            if (displayLength && result.Control != null && result.Control.Width > 0)
            {
                var charWidth = System.Windows.Forms.TextRenderer.MeasureText("W", result.Control.Font ?? ControlFont).Width;
                if (charWidth > 0)
                    result.MaxLength = result.Control.Width / charWidth;
            }
            return result;
        }

        /// <summary>
        /// The caption of the member fieldName (its text key) as a label.
        /// </summary>
        public IUiControl GetControlCaption(string fieldName, bool makeEmbedded = true)
        {
            return GetLabelControl(Lang.GetString(fieldName), makeEmbedded: makeEmbedded);
        }

        /// <summary>
        /// A text box that shows the member fieldName of the controller's row without editing it.
        /// </summary>
        public UiModelControl GetViewTextBox(string fieldName, int width = 0, bool showCaption = true)
        {
            return GetTextBox(fieldName, width, showCaption, isValueLabel: true);
        }

        /// <summary>
        /// A text box that writes capitals, bound to the member fieldName of the controller's row.
        /// </summary>
        public UiModelControl GetUpperCaseTextBox(string fieldName, int width = 0, bool showCaption = true)
        {
            return GetEditableModelControl(fieldName, () => Factory.UserInterface.TextBoxes.UpperCaseTextBox, width, 0, showCaption);
        }

        /// <summary>
        /// A text box of whole numbers; maxLength limits the digits (0: no limit).
        /// </summary>
        public UiModelControl GetIntegerTextBox(string fieldName, int maxLength = 0, int width = 0, bool showCaption = true)
        {
            var result = GetEditableModelControl(fieldName, () => Factory.UserInterface.NumberBoxes.IntegerTextBox, width, 0, showCaption);
            if (maxLength > 0)
                result.MaxLength = maxLength;
            return result;
        }

        /// <summary>
        /// A text box of numbers with a decimal comma; maxLength limits the characters (0: no limit).
        /// </summary>
        public UiModelControl GetNumberTextBox(string fieldName, int maxLength = 0, int width = 0, bool showCaption = true)
        {
            var result = GetEditableModelControl(fieldName, () => Factory.UserInterface.NumberBoxes.NumberWithCommaTextBox, width, 0, showCaption);
            if (maxLength > 0)
                result.MaxLength = maxLength;
            return result;
        }

        public UiModelControl GetDateBox(string fieldName, int width = 0, bool showCaption = true)
        {
            return GetEditableModelControl(fieldName, () => Factory.UserInterface.DateTimeBoxes.DateTextBox, width, 0, showCaption);
        }

        public UiModelControl GetDateTimeBox(string fieldName, int width = 0, bool showCaption = true)
        {
            return GetEditableModelControl(fieldName, () => Factory.UserInterface.DateTimeBoxes.SimpleDateTimeTextBox, width, 0, showCaption);
        }

        /// <summary>
        /// A text box of several lines.
        /// </summary>
        public UiModelControl GetEditBox(string fieldName, int width = 0, int height = 0, bool showCaption = true)
        {
            return GetEditableModelControl(fieldName, () => Factory.UserInterface.TextBoxes.EditBox, width, height, showCaption);
        }

        /// <summary>
        /// A text box of several lines as wide as width, growing with the form.
        /// </summary>
        public UiModelControl GetMultilineBindingTextBox(string fieldName, int width = 0)
        {
            var result = GetEditBox(fieldName, width);
            result.Resizable = true;
            return result;
        }

        public UiModelControl GetCheckBox(string fieldName, int width = 0, int height = 0, bool showCaption = true)
        {
            return GetEditableModelControl(fieldName, () => Factory.UserInterface.CheckBoxes.CheckBox, width, height, showCaption);
        }

        /// <summary>
        /// A text box that takes only what the mask lets through.
        /// </summary>
        public UiModelControl GetFormattedTextBox(string fieldName, string mask, int width = 0, int fontSize = 0, bool showCaption = true)
        {
            return GetEditableModelControl(fieldName, () =>
            {
                var textBox = Factory.UserInterface.TextBoxes.MaskedTextBox;
                textBox.Mask = mask;
                if (fontSize > 0)
                    textBox.Font = new Font(ControlFont.FontFamily, fontSize);
                return textBox;
            }, width, 0, showCaption);
        }

        /// <summary>
        /// A text box bound to the member fieldName of the controller's row, without a caption
        /// around it.
        /// </summary>
        public IUiBindableControl GetTextBoxFree(string fieldName, int width = 0, bool isEditable = true)
        {
            var control = GetBindableControl(DataSource, fieldName, () => Factory.UserInterface.TextBoxes.TextBox, new Size(width, 0));
            if (!isEditable || IsReadOnly)
                control.ReadOnly = true;
            return control;
        }

        /// <summary>
        /// A picker for a reference item: the text box textBoxGetter gives, with a button opening
        /// the reference list; the caption is the text box's.
        /// </summary>
        public UiModelControl GetPicker(IDocumentWithReference pickerField, Func<UiModelControl> textBoxGetter, int width = 0, bool showCaption = true, bool isEditable = true)
        {
            var textBox = textBoxGetter();
            var descriptor = new Basic.Classification.ClassificationUiModelPickerDescriptor(pickerField, () => textBox.Control);
            descriptor.Initialize(Factory);
            var control = descriptor.GetControl();
            SetSize(control, new Size(width, 0));
            var result = GetControl(textBox.Name, textBox.Caption, control, control);
            result.HasCaption = showCaption;
            if (!isEditable || IsReadOnly)
                result.ReadOnly = true;
            return result;
        }

        /// <summary>
        /// A captioned control made elsewhere: the caption is the text of fieldName.
        /// </summary>
        public UiModelControl GetModelControlWithFieldCaption(string fieldName, IUiControl control, int width = 0, bool showCaption = true)
        {
            if (control != null)
                SetSize(control, new Size(width, 0));
            var result = GetControl(fieldName, Lang.GetString(fieldName), control, control);
            result.HasCaption = showCaption;
            return result;
        }

        /// <summary>
        /// A drop-down of the enumeration's values (those filter lets through) bound to member of
        /// dataSource; getEnumText gives each value's text. wigth is width under the other name
        /// some callers use.
        /// </summary>
        public UiModelControl GetEnumPicker<TEnum>(string caption, object dataSource, string member, Func<TEnum, string> getEnumText = null,
            int width = 0, bool showCaption = true, Func<TEnum, bool> filter = null, int wigth = 0)
        {
            var items = new List<EnumerationItem>();
            foreach (TEnum value in Enum.GetValues(typeof(TEnum)))
            {
                if (filter != null && !filter(value)) continue;
                items.Add(new EnumerationItem(value, sender => getEnumText != null ? getEnumText(value) : value.ToString()));
            }
            var picker = new Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(items);
            picker.Initialize(Factory);
            var control = (IUiBindableControl)picker.GetControl();
            control.SetBinding(dataSource, member);
            SetSize(control, new Size(FirstSet(width, wigth), 0));
            var result = GetControl(member, caption, control, control);
            result.HasCaption = showCaption;
            if (IsReadOnly)
                result.ReadOnly = true;
            return result;
        }

        /// <summary>
        /// Two controls side by side under one caption (the text of name).
        /// </summary>
        public UiModelControl GetDoubeModelControlEx(string name, Func<IUiControl> firstGetter, Func<IUiControl> secondGetter)
        {
            var first = firstGetter();
            var second = secondGetter();
            var panel = Factory.UserInterface.Containers.Panel;
            panel.SuspendLayout();
            int left = 0;
            int height = 0;
            foreach (var control in new[] { first, second })
            {
                if (control == null) continue;
                control.Location = new Point(left, 0);
                panel.AddControl(control);
                left += control.Width + 4;
                height = Math.Max(height, control.Height);
            }
            panel.Size = new Size(Math.Max(left - 4, 0), height);
            panel.ResumeLayout();
            var result = GetControl(name, string.IsNullOrEmpty(name) ? null : Lang.GetString(name), first ?? panel, panel);
            result.HasCaption = !string.IsNullOrEmpty(name);
            return result;
        }

        private UiModelControl GetEditableModelControl(string fieldName, Func<IUiBindableControl> controlGetter, int width, int height, bool showCaption)
        {
            var result = GetModelControl(fieldName, controlGetter, width, height, showCaption);
            if (IsReadOnly)
                result.ReadOnly = true;
            return result;
        }

        #endregion

        /// <summary>
        /// The controller's row is a row of a table shown in a list; its controls bind to the row's
        /// members.
        /// </summary>
        public bool IsTableDataSource { get; set; }

        /// <summary>
        /// The controller's document is only previewed (MuitineDocumentHead.IsPreviewMode).
        /// </summary>
        public bool IsPreviewMode => ((object)DataSource as Fendezo.Muitine.Customs.BD.MuitineDocumentHead)?.IsPreviewMode ?? false;

        /// <summary>
        /// Gives a control made for the item the item's tab stop, visibility and editability.
        /// </summary>
        protected void SetupControl(IDocumentItem item, IUiBindableControl control)
        {
            if (item == null || control == null)
                return;
            control.TabStop = item.TabStop;
            control.Visible = item.IsVisible;
            if (IsReadOnly || !item.IsEditable)
                control.ReadOnly = true;
        }

        #region Data changes

        private readonly List<KeyValuePair<Type, object>> additionalDataChangeListeners = new List<KeyValuePair<Type, object>>();

        /// <summary>
        /// Changes of rows of the type (of the one with the identity; every row without one) made
        /// elsewhere reach this controller: OnAdditionalDataChange runs for them.
        /// </summary>
        protected void AddAdditionalDataChangeListener(Type type, object identity)
        {
            if (additionalDataChangeListeners.Count == 0 && FendezoApplication.EnvironmentCore != null)
                FendezoApplication.EnvironmentCore.DataChangeRegistrator.DataChanged += OnAdditionalDataChanged;
            additionalDataChangeListeners.Add(new KeyValuePair<Type, object>(type, identity));
        }

        private void OnAdditionalDataChanged(DataChangeEventArgs args)
        {
            foreach (var listener in additionalDataChangeListeners)
            {
                if (listener.Key != args.Type) continue;
                if (listener.Value != null && !Equals(listener.Value, args.Identity)) continue;
                OnAdditionalDataChange(args);
                return;
            }
        }

        /// <summary>
        /// The screen is brought up to date on the user interface thread.
        /// </summary>
        protected virtual void OnAdditionalDataChange(DataChangeEventArgs args)
        {
            if (UiSystem.Context != null)
                UiSystem.Context.Post(state => UpdateScreenElements(), null);
            else
                UpdateScreenElements();
        }

        #endregion

        #region State

        /// <summary>
        /// Recolours a bound control for the event that happened to it.
        /// </summary>
        public void UpdateBindableControl(UpdateBindableControlMode mode, IUiBindableControl control, object sender)
        {
            if (control == null)
                return;
            if (control.BindingObject is IDocumentItem item && mode == UpdateBindableControlMode.Dispatcher)
            {
                control.TabStop = item.TabStop;
                control.Visible = item.IsVisible;
            }
            if (control.BindingObject is IDocument document)
                PerformBindableControlView(mode, control, document);
        }

        protected virtual void PerformBindableControlView(UpdateBindableControlMode mode, IUiBindableControl control, IDocument document)
        {
            if (document is IDocumentItem && mode == UpdateBindableControlMode.Validating && IsValidationEnabled)
                ShowItemValidation(control, (IDocumentItem)document);
        }

        protected virtual void OnDocumentItemEnter(IDocumentItem documentItem)
        {
        }

        protected virtual void OnDocumentItemLeave(IDocumentItem documentItem)
        {
        }

        /// <summary>
        /// Something in the document changed state: the screen follows.
        /// </summary>
        public virtual void OnDocumentStateChanged(object sender)
        {
            // A change raised while the screen follows one (the VD header's UpdateScreenElements
            // raises it) is part of that one.
            if (MuitineControlsDispatcher.IsUpdatingScreen)
                return;
            MuitineControlsDispatcher.IsUpdatingScreen = true;
            try
            {
                UpdateScreenElements();
            }
            finally
            {
                MuitineControlsDispatcher.IsUpdatingScreen = false;
            }
            DocumentStateChanged?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the form to copy the item's tab stop and visibility to its controls.
        /// </summary>
        protected void OnTabStopRefresh(IDocumentItem documentItem)
        {
            TabStopRefresh?.Invoke(documentItem, new System.ComponentModel.CancelEventArgs());
        }

        protected void OnShowValidationErrorMessage(object sender, EventArgs e)
        {
            ShowValidationErrorMessage?.Invoke(sender, e);
        }

        /// <summary>
        /// The controller shows another row: the controls bound through a source getter are
        /// bound to the new row's fields, then the screen is refreshed.
        /// </summary>
        public virtual void ChangeDataSource(object newDataSource)
        {
            dataSource = newDataSource is T row ? row : new T();
            foreach (var control in reboundControls)
                control.ResetBinding(dataSource);
            foreach (var picker in reboundPickers)
                picker.ResetBinding(dataSource);
            UpdateScreenElements();
        }

        /// <summary>
        /// The controls get the tab order of the list (first gets 0) and become tab stops.
        /// </summary>
        public void SetTabStops(List<IUiControl> controls)
        {
            if (controls == null)
                return;
            for (int index = 0; index < controls.Count; index++)
            {
                if (controls[index] == null)
                    continue;
                controls[index].TabIndex = index;
                controls[index].TabStop = true;
            }
        }

        protected virtual void ShowException(Exception ex)
        {
            UiExceptionBox.Show(ex);
        }

        private void ShowItemValidation(IUiBindableControl control, IDocumentItem item)
        {
            var document = item as IDocument;
            if (document == null)
                return;
            if (document.ValidationResults.HasErrors)
                control.SetError(new ValidationException(document.ValidationResults.ErrorMessages), false);
            else
                control.ClearError();
        }

        #endregion

        #region Helpers

        private static int FirstSet(params int[] values)
        {
            foreach (var value in values)
                if (value > 0)
                    return value;
            return 0;
        }

        private static void SetSize(IUiControl control, Size size)
        {
            if (size.Width > 0)
                control.Width = size.Width;
            if (size.Height > 0)
                control.Height = size.Height;
        }

        private static void SetMaxLength(IUiBindableControl control, IDocument dataSource, int maxLength)
        {
            if (control == null)
                return;
            if (maxLength > 0)
                control.MaxLength = maxLength;
            else if (dataSource is DocumentItemBase<string> item && item.MaxLength > 0)
                control.MaxLength = item.MaxLength;
        }

        private static void SetVisibility(IUiControl control, Func<bool> isVisible)
        {
            if (control != null && isVisible != null)
                control.Visible = isVisible();
        }

        #endregion

        #region IMuitineControlsFactory

        IUiBindableControl IMuitineControlsFactory.GetDocumentTextBox(IDocument dataSource, int fontSize, int width, Func<object, object> sourceGetter)
            => GetDocumentTextBox(dataSource, fontSize, width, sourceGetter);

        IUiBindableControl IMuitineControlsFactory.GetDocumentDateBox(IDocument dataSource, int fontSize, int width, Func<bool> isVisible, Func<object, object> sourceGetter)
            => GetDocumentDateBox(dataSource, fontSize, width, isVisible, sourceGetter);

        IUiBindableControl IMuitineControlsFactory.GetDocumentNumberTextBox(IDocument dataSource, int fontSize, int width, Func<object, object> sourceGetter)
            => GetDocumentNumberTextBox(dataSource, fontSize, width, sourceGetter);

        IUiBindableControl IMuitineControlsFactory.GetDocumentIntegerTextBox(IDocument dataSource, int fontSize, int width, Func<object, object> sourceGetter)
            => GetDocumentIntegerTextBox(dataSource, fontSize, width, sourceGetter);

        IUiControl IMuitineControlsFactory.GetDocumentButton(string caption, Action action, int fontSize)
            => GetDocumentButton(caption, action, fontSize);

        IUiBindableControl IMuitineControlsFactory.GetDocumentDisplayLengthTextBox(IDocument dataSource, int fontSize, int width, Func<object, object> sourceGetter)
            => GetDocumentDisplayLengthTextBox(dataSource, fontSize, width, sourceGetter);

        IUiBindableControl IMuitineControlsFactory.GetDocumentUpperCaseTextBox(IDocument dataSource, int fontSize, int width, Func<object, object> sourceGetter)
            => GetDocumentUpperCaseTextBox(dataSource, fontSize, width, sourceGetter);

        IUiBindableControl IMuitineControlsFactory.GetDocumentCheckBox(IDocument dataSource, int fontSize, int width, Func<object, object> sourceGetter)
            => GetDocumentCheckBox(dataSource, fontSize, width, sourceGetter);

        IUiBindableControl IMuitineControlsFactory.GetDocumentRadioButton(IDocument dataSource, string[] captions, int fontSize, int width)
            => GetDocumentRadioButton(dataSource, captions, fontSize, width);

        IUiBindableControl IMuitineControlsFactory.GetDocumentPicker(IDocumentWithReference pickerField, int fontSize, int width, Func<bool> isVisible, Func<object, object> sourceGetter, bool ignoreIsEditable,
            Func<IDocumentWithReference, Func<IUiBindableControl>, Func<object, object>, Basic.Classification.ClassificationUiModelPickerDescriptor> pickerDescriptorGetter,
            object source, string name, bool isAutoGenerateColumns, string sortExpression)
            => GetDocumentPicker(pickerField, fontSize, width, isVisible, sourceGetter, ignoreIsEditable, pickerDescriptorGetter,
                source: source, name: name, isAutoGenerateColumns: isAutoGenerateColumns, sortExpression: sortExpression);

        #endregion
    }
}
