/*
 * Picker descriptor for a document field that refers to a classification list. The record type is
 * known only at runtime, as PickerField.ReferenceListType, so the popup form and the inline list
 * descriptor are both built by closing open generic types over it with reflection. GetPickerForm
 * fills the DataSourceEventArgs with filter, order, search text and this descriptor, and the form
 * reads them back. GetTextByPickedRow shows classification rows by their title.
 */
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Reflection;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationUiModelPickerDescriptor : MuitineUiModelPickerDescriptor
    {
        /// <summary>
        /// Reaches the popup only when CanCreateNewRecord is true. The inline list descriptor
        /// always receives it through its DescriptorGetter property.
        /// </summary>
        public Func<IUiModelController, IUiModelDescriptor> EditDescriptorGetter { get; set; } = null;
        /// <summary>
        /// Null leaves ListDescriptor.CanEditRecord unchanged. Any value overrides it when the
        /// filtered list control is built.
        /// </summary>
        bool? canEditRecord = null;
        public bool? CanEditRecordInList { get => canEditRecord; set => canEditRecord = value; }

        /// <summary>
        /// Creating new records is off unless a caller turns it on after construction.
        /// </summary>
        public ClassificationUiModelPickerDescriptor(IDocumentWithReference field, Func<IUiBindableControl> controlGetter, Func<object, object> sourceGetter = null) :
            base(field, controlGetter, sourceGetter) => base.CanCreateNewRecord = false;

        /// <summary>
        /// An open generic type with one type parameter. It replaces
        /// ClassificationListUiModelDescriptor&lt;&gt; and is closed over the field's
        /// ReferenceListType.
        /// </summary>
        public Type ListDescriptorType { get; internal set; }
        public override UiModelForm GetPickerForm(DataSourceEventArgs eventArgs)
        {
            eventArgs.DefaultFilter = DefaultFilter;
            eventArgs.DefaultOrder = DefaultOrder;
            eventArgs.PickerModel = this;
            // A KeyValueStart of " 12 " becomes the search text "(12)". It is then cleared, so the
            // next time the picker opens it starts without it.
            if (!string.IsNullOrWhiteSpace(this.KeyValueStart))
                eventArgs.SearchText = "(" + this.KeyValueStart.Trim() + ")";
            this.KeyValueStart = "";
            Type pickerForm = typeof(ClassificationPickerListUiModelForm<>);
            // ReferenceListType must derive from ClassificationOrmEntityRow to meet the form's
            // constraint, otherwise MakeGenericType throws.
            var picker = pickerForm.MakeGenericType(this.PickerField.ReferenceListType);
            Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null;
            if (base.CanCreateNewRecord) descriptorGetter = EditDescriptorGetter;
            var instance = Activator.CreateInstance(picker, descriptorGetter) as UiModelForm;
            // Calls the form's two-argument Initialize by name, because the closed form type
            // exists only at runtime.
            picker.InvokeMember("Initialize", BindingFlags.DeclaredOnly | 
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, instance, new object[] { UiSystem.Instance.Factory, eventArgs});
            return instance;
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            // Binds this picker to the field's Value property.
            this.SetBinding(PickerField, "Value");
        }


        protected override UiModelBaseListDescriptor GetFilteredListDescriptor()
        {
            Type targetItem = typeof(ClassificationListUiModelDescriptor<>);
            if (this.ListDescriptorType != null) targetItem = this.ListDescriptorType;
            var itemDescriptorType = targetItem.MakeGenericType(this.PickerField.ReferenceListType);
            var itemDescriptor = Activator.CreateInstance(itemDescriptorType) as UiModelBaseListDescriptor; 
            // Default order is applied only together with a non-empty default filter.
            if (!string.IsNullOrEmpty(this.DefaultFilter))
            {
                itemDescriptor.DefaultFilter = this.DefaultFilter;
                itemDescriptor.DefaultOrder = this.DefaultOrder;
                itemDescriptor.DefineDefaultFilter();
            }
            // DescriptorGetter and AlwaysSimpleHeader are set only if the descriptor type has
            // them. Otherwise the null-conditional calls skip them.
            var descriptorGetter = itemDescriptor?.GetType()?.GetProperty("DescriptorGetter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            descriptorGetter?.SetValue(itemDescriptor, this.EditDescriptorGetter);
            var alwaysSimpleHeader = itemDescriptor?.GetType()?.GetProperty("AlwaysSimpleHeader", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            alwaysSimpleHeader?.SetValue(itemDescriptor, true);
            return itemDescriptor;
        }

        public override IUiPickerContainer GetFilteredListControl()
        {
            var control = base.GetFilteredListControl();
            if (CanEditRecordInList != null && ListDescriptor != null) ListDescriptor.CanEditRecord = CanEditRecordInList.Value;
            return control;
        }

        protected override string GetTextByPickedRow()
        {
            // Classification rows are shown by their title. Any other row falls back to the base
            // text.
            if (this.PickedRow is ClassificationOrmEntityRow c)
                return c.ToTitle();
            return base.GetTextByPickedRow();
        }
    }
}
