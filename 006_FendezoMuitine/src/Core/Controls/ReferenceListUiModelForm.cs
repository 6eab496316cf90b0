/*
 * Modal list form for reference rows. Its caption is the given information type and its list
 * descriptor comes from a callback. It closes on Escape, opens at 800 by 600 and does not save its
 * location.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;
using System;

namespace Fendezo.Muitine.Core.Controls
{
    public class ReferenceListUiModelForm<T> : DataListUiModelForm<T>
        where T : OrmEntityRow
    {
        private readonly Func<IUiModelListDescriptor> listDescriptorGetter;
        private readonly string informationType;

        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            // The callback is optional in the constructor but is called here without a check, and
            // its result must be a UiModelBaseListDescriptor.
            var result = (UiModelBaseListDescriptor)listDescriptorGetter();
            return result;
        }

        protected override string GetCaption()
        {
            return informationType;
        }

        public ReferenceListUiModelForm(string informationType, Func<IUiModelListDescriptor> listDescriptorGetter = null)
        {
            this.informationType = informationType;
            this.listDescriptorGetter = listDescriptorGetter;
            CloseOnEscape = true;
            UiFormStyle = UiFormStyle.Modal;
        }

        public override IUiControl GetControl()
        {
            var result = base.GetControl() as IUiForm;
            result.Size = new System.Drawing.Size(800, 600);
            result.IsSaveLocationMode = false;
            return result;
        }
    }
}
