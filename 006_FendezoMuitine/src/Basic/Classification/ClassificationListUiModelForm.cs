/*
 * Generic list form for classification rows T that builds its list from a
 * ClassificationListUiModelDescriptor<T> using the stored descriptor getter, where a null getter
 * gives a read-only list. Escape closes the form, and this is set both in the constructor and
 * again after the base control is built.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using System;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationListUiModelForm<T> : DataListUiModelForm<T> where T : ClassificationOrmEntityRow
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            // DescriptorGetter is read when this runs, not when the form is constructed.
            UiModelBaseListDescriptor result = new ClassificationListUiModelDescriptor<T>(DescriptorGetter);
            return result;
        }

        public T PickedRecord { get; set; }

        public Func<IUiModelController, IUiModelDescriptor> DescriptorGetter { get; set; } = null;

        public ClassificationListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null)
        {
            DescriptorGetter = descriptorGetter;
            CloseOnEscape = true;
        }

        public override IUiControl GetControl()
        {
            IUiControl result = base.GetControl();
            var query = ListDescriptor.GetQueryEngine();
            CloseOnEscape = true;
            return result;
        }
    }
}
