/*
 * Gives a picker for iMDASD44Item rows tied to one BDDocument. The picker descriptor fills the
 * DataSourceEventArgs and opens a ClassificationPickerListUiModelForm whose list comes from
 * IMDASProducedDocumentsClassificationListUiModelDescriptor. That list queries through an engine
 * built for the same document and turns a chosen row's CODE into a referenced ORM entity.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification.iMDASclassification;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using System;
using System.Data;

namespace Fendezo.Muitine.Basic.Classification
{
    public class IMDASProducedDocumentsClassificationListUiModelDescriptor : ClassificationListUiModelDescriptor<iMDASD44Item>
    {
        private readonly BDDocument bd;
        public IMDASProducedDocumentsClassificationListUiModelDescriptor(BDDocument bd) : base(new IMDASProducedDocumentsClassificationQueryEngine(Core.Application.MuitineApplication.Environment, bd))
        {
            this.bd = bd;
        }

        /// <summary>
        /// Groups are set up only after the base has initialized its components, and only when the
        /// query engine is of the IMDAS type.
        /// </summary>
        protected override void AfterInitializeComponent()
        {
            base.AfterInitializeComponent();
            (QueryEngineCore as IMDASProducedDocumentsClassificationQueryEngine)?.InitializeGroups();
        }


        /// <summary>
        /// Returns null for anything but a DataRow, when the CODE column is missing or not a
        /// string, or when CODE is blank. Otherwise the code is assigned to a
        /// D44IMDASReferenceItem, and its LastReferenceObject is returned as the entity.
        /// </summary>
        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            D44IMDASReferenceItem row = new D44IMDASReferenceItem(bd);
            DataRow dataRow = data as DataRow;
            if (dataRow == null)
                return null;
            string value = null;
            try
            {
                // The indexer throws when the row has no CODE column, and the catch turns that
                // into a null result.
                value = dataRow["CODE"] as string;
            }
            catch
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(value))
                return null;
            row.Value = value;

            return row.LastReferenceObject as OrmEntityRowCore;
        }
    }

    public class IMDASProducedDocumentsUiModelPickerDescriptor : ClassificationUiModelPickerDescriptor
    {
        public IMDASProducedDocumentsUiModelPickerDescriptor(BDDocument bd, Core.Document.IDocumentWithReference field, Func<IUiBindableControl> controlGetter, Func<object, object> sourceGetter = null) : base(field, controlGetter, sourceGetter)
        {
            Bd = bd;
        }
        public BDDocument Bd { get; }
        /// <summary>
        /// Copies this picker's filter, order and itself into eventArgs and builds a list form
        /// whose descriptor is created for Bd.
        /// </summary>
        public override UiModelForm GetPickerForm(DataSourceEventArgs eventArgs)
        {
            eventArgs.DefaultFilter = DefaultFilter;
            eventArgs.DefaultOrder = DefaultOrder;
            eventArgs.PickerModel = this;
            if (!string.IsNullOrWhiteSpace(KeyValueStart))
                eventArgs.SearchText = "(" + KeyValueStart.Trim() + ")";
            // Cleared so that the next opening of the picker does not reuse the old start text.
            KeyValueStart = "";
            Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null;
            // An edit descriptor is passed only when new records may be created; otherwise the
            // form gets null.
            if (CanCreateNewRecord)
                descriptorGetter = EditDescriptorGetter;
            UiModelForm result = new ClassificationPickerListUiModelForm<iMDASD44Item>(descriptorGetter);
            (result as ClassificationPickerListUiModelForm<iMDASD44Item>).ListDescriptorGetter = () => new IMDASProducedDocumentsClassificationListUiModelDescriptor(Bd);
            (result as ClassificationPickerListUiModelForm<iMDASD44Item>).Initialize(Klevas.Core.Application.UiSystem.Instance.Factory, eventArgs);
            return result;
        }
    }
}
