/*
 * A generic classification list form whose list comes from Prek4ListUiModelDescriptor. It calls
 * SetActiveRow every time the list finishes loading, so a subclass's override reselects its row
 * after each load.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class Prek4ListUiModelForm<T> : ClassificationListUiModelForm<T> where T : ClassificationOrmEntityRow
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = new Prek4ListUiModelDescriptor<T>(DescriptorGetter);
            descriptor.ListDataLoadFinished += () => SetActiveRow();
            return descriptor;
        }

        /// <summary>
        /// A null descriptor getter is passed on to the base unchanged.
        /// </summary>
        public Prek4ListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter){ }
    }
}
