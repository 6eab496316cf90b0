/*
 * Connects a reference-document field to a picker made of a text box, a button and a pop-up list.
 * GetSearchControl creates the text box lazily and binds it to the field's Value. Pressing F3, or
 * validating a value that passes only with a warning, opens the list and carries the trimmed typed
 * text in KeyValueStart. Filters, order, SkipShowList and IgnoreListShow are read from the field
 * whenever one is set, so the field stays the source of these settings. Picking a row loads it
 * through the base class, refreshes the text box and, if keys were pressed, raises the control's
 * value change.
 */
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Resources;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Fendezo.Muitine.Core.Controls
{
    public abstract class MuitineUiModelPickerDescriptor : UiModelPickerDescriptor
    {

        /// <summary>
        /// The field being picked for; ResetBinding can replace it, and it becomes null when the
        /// binding getter returns something that is not an IDocumentWithReference.
        /// </summary>
        private IDocumentWithReference pickerField;
        public IDocumentWithReference PickerField => pickerField;
        /// <summary>
        /// Called once, on the first GetSearchControl, to create the text box.
        /// </summary>
        private readonly Func<IUiBindableControl> controlGetter;
        private string defaultFilter;
        private string defaultOrder;
        private IUiControl pickerButton;

        public MuitineUiModelPickerDescriptor(IDocumentWithReference pickerField, Func<IUiBindableControl> controlGetter, Func<object, object> sourceGetter = null)
        {
            this.controlGetter = controlGetter;
            BindingObjectGetter = sourceGetter;

            this.pickerField = pickerField;
            // The list starts unfiltered and the typed text is kept when the box is left; the
            // free-text branch of GetPickerControl turns the full list off again.
            AlwaysShowFullList = true;
            ClearSearchControlValueOnLeave = false;
        }

        protected override IUiPickerControl GetPickerControl()
        {

            IUiPickerControl result;
            // UseFreeTextPicker must be set before the picker control is requested, because it is
            // read only here and in GetPickerButton.
            if (!UseFreeTextPicker)
            {
                result = Factory.UserInterface.Pickers.CustomFormPicker;
                result.IsBackPanelTransparent = true;
                result.SearchMode = PickerSearchMode.Default;
                result.Pick += (object sender, PickEventArgs e) =>
                {
                    // After a row is picked, focus goes back to the text box if it exists.
                    inputControl?.Focus();
                };
            }
            else
            {
                result = Factory.UserInterface.Pickers.FreeTextPicker;
                // The free-text picker does no searching and does not show the full list.
                result.SearchMode = PickerSearchMode.None;
                AlwaysShowFullList = false;

            }
            return result;
        }

        IUiBindableControl inputControl = null;
        public IUiBindableControl InputControl => inputControl;
        bool notWriteBinding = false;

        /// <summary>
        /// The trimmed text of the field, stored just before the list is opened for a value that
        /// passed only with a warning.
        /// </summary>
        protected string KeyValueStart { get; set; } = null;
        public override IUiControl GetSearchControl()
        {
            // The box is created and wired only once; later calls return the same instance.
            if (inputControl == null)
            {
                inputControl = controlGetter();
                if (inputControl != null)
                {
                    // The descriptor's binding getter is handed on, so a later ResetBinding of the
                    // box resolves the same field.
                    if (BindingObjectGetter != null)
                        inputControl.BindingObjectGetter = BindingObjectGetter;
                    inputControl.KeyPressed += InputControl_KeyPressed;
                    inputControl.Validating += delegate (object sender, CancelEventArgs e)
                    {
                        ValidatePickerValue(sender, e);
                    };
                    // Leaving the box always writes its text back to the field, even when
                    // validation did not open the list.
                    inputControl.Leave +=delegate (object sender, EventArgs e)
                    {
                        inputControl.WriteBinding();
                    };
                    inputControl.SetBinding(pickerField, "Value");
                }
            }
            return inputControl;
        }

        /// <summary>
        /// Set by every key press and cleared once LoadSelectedObject has raised the value change,
        /// so a pick made without typing raises no change event.
        /// </summary>
        bool mustCallValueChanged = false;
        private void InputControl_KeyPressed(object sender, EventArgs e)
        {
            // A read-only control ignores keys, including F3, and does not mark a pending value
            // change.
            if (Control.ReadOnly)
                return;
            var keyArgs = e as KeyPressedEventArgs;
            if (keyArgs.KeyPressedChar == "F3")
            {
                // The list opens here only: the picker control leaves a handled F3 alone.
                keyArgs.Handled = true;
                // Validation writes the typed text into the field first, so a warning result can
                // seed the list with that text before the list opens.
                PerformIDocumentItemValidation();
                if (pickerField.ValidationResults.Status == ValidationStatus.PassedWithWarning)
                    KeyValueStart = ((pickerField as IDocumentItem).ValueObject as string)?.Trim();
                // The list is opened through UiSystem.StartNew instead of inside the key handler.
                UiSystem.StartNew(() =>
                {
                    Control.PerformShowList();
                });
            }
            this.mustCallValueChanged = true;
        }

        public override void SetBinding(object sourceObject, string sourceProperty)
        {
            object rightSourceObject = sourceObject;
            string rightSourceProperty = sourceProperty;
            // A source that is not itself a reference document is searched by reflection. If the
            // named property's type implements IDocumentWithReference, binding moves to that
            // property's object and its "Value", so binding (row, "P") where row.P is a reference
            // document becomes (row.P, "Value"). A null source, a missing property or another
            // property type is bound unchanged.
            if (!(sourceObject is IDocumentWithReference) && sourceObject != null)
            {
                var prop = sourceObject.GetType().GetProperty(sourceProperty);
                if (prop != null && typeof(IDocumentWithReference).IsAssignableFrom(prop.PropertyType))
                {
                    rightSourceObject = prop.GetValue(sourceObject, null);
                    rightSourceProperty = "Value";
                }

            }

            base.SetBinding(rightSourceObject, rightSourceProperty);
            // The text box is rebound to the same resolved target, so it and the descriptor point
            // at one field.
            if (inputControl != null) inputControl.SetBinding(rightSourceObject, rightSourceProperty);
        }
        public override IUiControl GetValueControl()
        {
            // No separate value control is shown; the text box serves as both search and value.
            return null;
        }

        private void ValidatePickerValue(object sender, CancelEventArgs e)
        {
            // On a warning result, cancelling validation keeps focus in the box while the list is
            // opened later with the typed text. If SkipShowList is set, the flag is cleared and
            // validation passes this once without a list. Validation only runs when the field is
            // also an IDocumentItem.
            if (Control.CanSkipValidation)
                return;
            if (pickerField is IDocumentItem field)
            {
                PerformIDocumentItemValidation();
                if (pickerField.ValidationResults.Status == ValidationStatus.PassedWithWarning)
                {
                    if ((pickerField as IDocumentWithReference)?.SkipShowList == true)
                    {
                        (pickerField as IDocumentWithReference).SkipShowList = false;
                        return;
                    }
                    e.Cancel = true;
                    KeyValueStart = (field.ValueObject as string)?.Trim();
                    UiSystem.StartNew(() =>
                    {
                        try
                        {
                            Control.PerformShowList();
                            // The list runs a loop of its own, which ran a move queued beside it while
                            // the list held the focus: the box is left once the list has closed.
                            Factory.Functions.SelectNextControlIfFocused(Control);
                        }
                        catch (ObjectDisposedException)
                        { }
                    });
                }
            }
        }

        private void PerformIDocumentItemValidation()
        {
            var docItem = pickerField as IDocumentItem;
            // A set SkipValidation flag is consumed here: it is cleared and this round of
            // validation is skipped.
            if (docItem.SkipValidation)
            {
                docItem.SkipValidation = false;
            }
            else
            {
                try
                {
                    // The flag is set only while the typed text is written to the field, and the
                    // finally block clears it even if the write throws; full validation then runs
                    // once afterwards.
                    docItem.SkipValidation = true;
                    inputControl?.WriteBinding();
                }
                finally
                {
                    docItem.SkipValidation = false;
                }
                docItem.PerformFullValidation();

                var referenceDocument = docItem as IDocumentWithReference;
#pragma warning disable UiThread // A thread switch or switch to UiThread skips operations.
                UiSystem.StartNew(() =>
                {
                    // The shown record follows the field's last referenced object, and nothing is
                    // assigned when both are already null.
                    if (Control.BindRecordValue == null && referenceDocument.LastReferenceObject == null)
                        return;

                    Control.BindRecordValue = referenceDocument.LastReferenceObject;

                });
#pragma warning restore UiThread // A thread switch or switch to UiThread skips operations.
            }
        }

        public override void BeforePickerFormShow()
        {
            base.BeforePickerFormShow();
            // Filters and order are rebuilt from the field on every list opening, so changes in
            // the field's state since the last opening take effect.
            PrepareFiltersAndOrders();
        }

        private void PrepareFiltersAndOrders()
        {
            // The field computes its filter, order and skip flag first; the setters below then
            // push them into the list descriptor.
            pickerField.PrepareFiltersAndOrders();
            this.SkipShowList = pickerField.SkipShowList;
            this.DefaultFilter = pickerField.DefaultFilter;
            this.DefaultOrder = pickerField.DefaultOrder;
        }
        public override void ResetBinding(object dataSource = null)
        {
            base.ResetBinding(dataSource);
            // With a new data source and a binding getter, the picked field is replaced by the
            // getter's result before the text box is rebound.
            if (dataSource != null && BindingObjectGetter != null)
                pickerField = BindingObjectGetter(dataSource) as IDocumentWithReference;
            if (inputControl != null)
                inputControl.ResetBinding(dataSource);

        }

        public override bool SkipShowList
        {
            get
            {
                // With no field there is no skip flag: reads give false and writes are dropped.
                if (pickerField == null)
                    return false;
                return pickerField.SkipShowList;
            }
            set
            {
                if (pickerField == null)
                    return;
                pickerField.SkipShowList = value;
            }
        }

        public override void WriteBinding()
        {
            if (!notWriteBinding)
                base.WriteBinding();
            notWriteBinding = false;
        }

        public override IUiControl GetPickerButton()
        {
            IUiControl result;
            if (UseFreeTextPicker)
            {
                // The free-text picker keeps the base button; otherwise a picture button showing
                // klasif1 is built, with white made transparent and padding 2.
                result = base.GetPickerButton();
            }
            else
            {
                var button = Factory.UserInterface.Buttons.PictureWithFocus;
                button.AutoSize = false;

                var image = BitmapResources.klasif1;
                image.MakeTransparent(System.Drawing.Color.White);
                button.UiPadding = new UiPadding(2);
                button.SetImage(image);

                pickerButton = button;
                result = button;
            }
            return result;
        }

        public override bool IgnoreListShow
        {
            get
            {
                // The field's flag is used when a field is present; otherwise the base value is
                // used.
                if (pickerField != null)
                    return pickerField.IgnoreListShow;
                return base.IgnoreListShow;
            }
            set
            {
                if (pickerField != null)
                    pickerField.IgnoreListShow = value;
                else
                    base.IgnoreListShow = value;
            }
        }
        public override void LoadSelectedObject(object pickedRow, bool isEmptyRowPossible = false)
        {
            // After the base class loads the picked row, the box re-reads its binding and repaints
            // so it shows the new value.
            base.LoadSelectedObject(pickedRow, isEmptyRowPossible);
            inputControl?.UpdateBinding();
            inputControl?.Refresh();
            // The value change is raised once per typed-then-picked sequence, through
            // UiSystem.StartNew, and the flag is cleared at once.
            if (Control != null && mustCallValueChanged)
            {
                UiSystem.StartNew(() => Control.OnValueChange());
                this.mustCallValueChanged = false;
            }
        }

        public override string DefaultFilter
        {
            get
            {
                // Each read refreshes the cached value from the field, so a value set directly
                // only survives while there is no field.
                if (pickerField != null)
                    defaultFilter = pickerField.DefaultFilter;

                return defaultFilter;
            }
            set
            {
                defaultFilter = value;
                // A new filter is applied to an existing list descriptor straight away by
                // redefining its default filter.
                if (ListDescriptor != null)
                {
                    ListDescriptor.DefaultFilter = defaultFilter;
                    ListDescriptor.DefineDefaultFilter();
                }
            }
        }
        public string DefaultOrder
        {
            get
            {
                if (pickerField != null)
                    defaultOrder = pickerField.DefaultOrder;
                return defaultOrder;
            }
            set
            {
                defaultOrder = value;
                if (ListDescriptor != null)
                {
                    ListDescriptor.DefaultOrder = defaultOrder;
                    // Changing the order also calls DefineDefaultFilter, so the list descriptor
                    // rebuilds with the new order.
                    ListDescriptor.DefineDefaultFilter();
                }
            }
        }

        public bool UseFreeTextPicker { get; set; } = false;

        public override object GetSelectedObjectValue()
        {
            if (PickedRow != null)
            {
                // The returned value is the property named by ReferenceListProperty on
                // ReferenceListType, read by reflection from the picked row; with no picked row
                // the result is null.
                var result = pickerField.ReferenceListType.GetProperty(pickerField.ReferenceListProperty).GetValue(PickedRow);
                return result;
            }

            return null;
        }
        public override object GetRecordByKey(object keyValue)
        {
            // Key lookup is left to the field, which knows its reference list.
            return pickerField.GetRecordByKey(keyValue);
        }
    }

}
