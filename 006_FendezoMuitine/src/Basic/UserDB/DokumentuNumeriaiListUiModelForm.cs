/*
 * Hosts a document-number list. Its list descriptor is built from the form's descriptor getter.
 * The active row is selected again each time the list finishes loading data.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class DokumentuNumeriaiListUiModelForm<T> : ClassificationListUiModelForm<T> where T : ClassificationOrmEntityRow
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var collectionDescriptor = new DokumentuNumeriaiListUiModelDescriptor<T>(DescriptorGetter);
            collectionDescriptor.ListDataLoadFinished += () => SetActiveRow();
            return collectionDescriptor;
        }

        /// <summary>
        /// The descriptor getter defaults to null and is passed to the base unchanged.
        /// </summary>
        public DokumentuNumeriaiListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter)
        {
        }
    }
}
