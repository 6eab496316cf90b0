/*
 * A generic classification list form whose list comes from PrekListUiModeDescriptor. It calls
 * SetActiveRow after every completed data load, so a subclass's override can reselect its row each
 * time.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class PrekListUiModelForm<T> : ClassificationListUiModelForm<T> where T : ClassificationOrmEntityRow
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = new PrekListUiModeDescriptor<T>(DescriptorGetter);
            // Set to false here before the form uses the descriptor. The Prek4 list form does not
            // touch this flag.
            descriptor.PerformPickAfterQuickSearchFoundOnly1Record = false;
            descriptor.ListDataLoadFinished += () => SetActiveRow();
            return descriptor;
        }

        public PrekListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter){ }
    }
}
