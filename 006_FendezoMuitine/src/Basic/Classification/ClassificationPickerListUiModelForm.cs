/*
 * Shows a popup list for picking one classification record of type T and writes the chosen row
 * back into the DataSourceEventArgs handed to Initialize. Those args are the state all members
 * share: GetListDescriptor turns them into choose-mode settings, filter, order and search text,
 * GetControl seeds the quick filter from the bound field and sizes the control, and SetStyle
 * places the popup next to the area they carry. When a row is chosen, OnRecordChooseEvent checks
 * it against the picker field, stores it in eventArgs.DataSource and only then hands over to the
 * base handler. SetActiveRow reselects eventArgs.DataSource in the grid. GetControl reads
 * eventArgs.PickerModel, so the two-argument Initialize has to run before it.
 */
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace Fendezo.Muitine.Basic.Classification
{
    /* Klasifikatoriaus forma */
    public class ClassificationPickerListUiModelForm<T> : ClassificationListUiModelForm<T> where T : ClassificationOrmEntityRow
    {
        /// <summary>
        /// Set by Initialize. It supplies filter, order, search text, picker model and screen area,
        /// and it receives the chosen row in DataSource.
        /// </summary>
        DataSourceEventArgs eventArgs;
        /// <summary>
        /// When set, GetListDescriptor configures the descriptor this returns instead of the base
        /// one.
        /// </summary>
        public Func<UiModelBaseListDescriptor> ListDescriptorGetter { get; set; } = null;
        /// <summary>
        /// Makes the ListDataLoadFinished handler call SetActiveRow only after the first load, so
        /// later reloads keep the user's current row.
        /// </summary>
        bool isFirstDataLoaded = false;

        public ClassificationPickerListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter) 
        {
            this.UiFormStyle = UiFormStyle.Popup;
        }
        protected override string GetCaption()
        {
            return "";
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            form.UiBorderStyle = UiBorderStyle.FixedSingle;
            // A non-empty area in the args puts the popup next to that rectangle. Without args or
            // with an empty area, the form is centred.
            if (eventArgs != null && !eventArgs.Area.IsEmpty)
               form.AdjustLocationByControlRectangle(eventArgs.Area);
            else
               this.AutoCenter = true;

        }

        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = (ListDescriptorGetter != null) ? ListDescriptorGetter() : base.GetListDescriptor();
            descriptor.IsChooseMode = true;
            descriptor.Behaviour = ListBehaviour.Modal;
            // Choosing a row in the list ends up in the OnRecordChooseEvent override below.
            descriptor.RecordChooseEvent += OnRecordChooseEvent;
            descriptor.HasQuickFilter = false;
            descriptor.HasGridLines = false;
            // For parallel queries the data may arrive after the form is set up, so the first row
            // selection waits for the first finished load.
            if (descriptor.IsParallelQuery)
            {
                descriptor.ListDataLoadFinished += () => {
                    if (isFirstDataLoaded) return;
                    SetActiveRow();
                    isFirstDataLoaded = true;
                };
            }
            // Without args the list keeps its base permissions, and the quick filter stays off.
            if (eventArgs != null)
            {
                descriptor.CanCreateNewRecord = eventArgs.PickerModel.CanCreateNewRecord;
                descriptor.CanCloneRecord = false;
                descriptor.CanEditRecord = false;
                descriptor.CanDeleteRecord = false;
                descriptor.CanReorderColumns = false;

                descriptor.DefaultFilter = eventArgs.DefaultFilter;
                descriptor.DefaultOrder = eventArgs.DefaultOrder;
                // Runs after both DefaultFilter and DefaultOrder are assigned, so it uses the
                // picker's values.
                descriptor.DefineDefaultFilter();
                descriptor.HasQuickFilter = eventArgs.PickerModel.IsQuickFilter;
                // The search text and picker model are applied when the list loads its settings.
                // The picker model reaches the grid only when the query's execute type is not Big.
                descriptor.LoadSettingsEvent += (object sender, EventArgs e) =>
                {
                    descriptor.GridContents.QuickSearchText = eventArgs.SearchText;
                    var queryEngine = descriptor.GetQueryEngine();
                    if (queryEngine != null) queryEngine.QuickSearchClearIfNoRows = true;
                    if (queryEngine != null && queryEngine.QueryTemplateCore.ExecuteType != QueryExecuteType.Big)
                       descriptor.GridContents.PickerModel = eventArgs.PickerModel;
                };

            }
            return descriptor;
        }

        /// <summary>
        /// Copies the bound field's value into the quick filter of the column whose DataSource
        /// equals the field's ReferenceListProperty in upper case, for example property "Code"
        /// against column "CODE". An empty or whitespace value clears the preselected row and
        /// leaves the filter as it is. If there is no query engine, no matching column or no
        /// QuickFilterExpression, the method stops after clearing the row.
        /// </summary>
        void DefineQuickFilter(UiModelBaseListDescriptor descriptor, MuitineUiModelPickerDescriptor pickerDescriptor)
        {
            if (!descriptor.HasQuickFilter || pickerDescriptor == null || !(pickerDescriptor.PickerField is IDocumentItem item))  return;

            if (item.ValueObject == null || string.IsNullOrWhiteSpace(item.ValueObject.ToString()))
            {
                eventArgs.DataSource = null;
                pickerDescriptor.PickedRow = null;
            }
            else
            {
                // If the field still holds the bound value, the method returns and the earlier
                // selection is kept. BindValue must implement IComparable, otherwise the cast
                // throws.
                if (pickerDescriptor.BindValue != null && ((IComparable)pickerDescriptor.BindValue).CompareTo(item.ValueObject) == 0) return;
                eventArgs.DataSource = null;
                pickerDescriptor.PickedRow = null;
                var queryEngine = descriptor.GetQueryEngine();
                if (queryEngine == null) return;
                var column = queryEngine.Columns.FirstOrDefault(columnItem => columnItem.DataSource == pickerDescriptor.PickerField.ReferenceListProperty.ToUpper());
                if (column == null) return;
                var filterExpression = column.QuickFilterExpression as QuickFilterExpression;
                if (filterExpression == null) return;
                filterExpression.FilterValue.Value1 = item.ValueObject;
            }
        }

        /// <summary>
        /// After the base selection, moves the grid to the row the picker last held, if there is
        /// one.
        /// </summary>
        protected override void SetActiveRow()
        {
            base.SetActiveRow();
            if (eventArgs.DataSource != null)
                ListDescriptor.GridContents.SelectDataRow(eventArgs.DataSource);
        }

        /// <summary>
        /// Always read from the list descriptor, and null before it exists. Assignments are
        /// ignored.
        /// </summary>
        public override List<DataRow> ChoosenRecords
        {
            get
            {
                if (ListDescriptor == null) return null;
                return ListDescriptor.ChosenRecords;
            }
            set
            {
            }
        }

        /// <summary>
        /// Only the first chosen record counts. If the picker field's IsRecordValid rejects it, the
        /// method returns before the base handler, and eventArgs.DataSource keeps its previous
        /// value.
        /// </summary>
        public override void OnRecordChooseEvent(object sender, EventArgs e)
        {
            if (ChoosenRecords != null && ChoosenRecords.Count > 0)
            {
                PickedRecord = ListDescriptor.GetOrmEntityRow(ChoosenRecords[0]) as T;
                if (eventArgs.PickerModel is MuitineUiModelPickerDescriptor item)
                {
                    var pickerControl = item.PickerField;
                    if (pickerControl != null && !pickerControl.IsRecordValid(PickedRecord)) return;
                }
                if (PickedRecord != null)
                  eventArgs.DataSource = (OrmEntityRowCore)PickedRecord;
                else
                  eventArgs.DataSource = null;

                base.OnRecordChooseEvent(sender, e);
            }
        }

        public override IUiControl GetControl()
        {
            var userControl = base.GetControl();
            // The quick filter is seeded before the query engine is read for sizing.
            DefineQuickFilter(ListDescriptor, eventArgs.PickerModel as MuitineUiModelPickerDescriptor);
            var queryEngine = ListDescriptor.GetQueryEngine();
            // Without an engine, the size comes from the grid: rows 300 high and columns 250 wide
            // give 350 by 271, and the clamps below turn that into 350 by 400. Big queries take
            // their height from the rows and their width from the columns. Other queries start at
            // a height of 600.
            int height = 0;
            int width = 0;
            if (queryEngine == null)
            {
                height = this.ListDescriptor.Control.GetRowsHeight() + 50;
                width = this.ListDescriptor.Control.GetColumnsWidth() + 21;
            }
            else if (queryEngine.QueryTemplateCore.ExecuteType == QueryExecuteType.Big)
            {
                height = this.ListDescriptor.Control.GetRowsHeight() + 50;
                width =  GetTableWidth(queryEngine);
            }
            else {
                height = 600;
                width = GetTableWidth(queryEngine);
            }
            // The final size is clamped to a width of 400 to 1000 and a height of 200 to 600.
            if (height > 600) height = 600;
            if (width > 1000) width = 1000;
            if (width < 400) width = 400;
            if (height < 200) height = 200;
            userControl.Size = new System.Drawing.Size(width, height); 
            return userControl;
        }

        /// <summary>
        /// Sets up the factory first, then stores the args that the other members read.
        /// </summary>
        public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            this.Initialize(factory); 
            this.eventArgs = eventArgs;

        }

        /// <summary>
        /// Adds up the column widths plus 21. A full-width column that has a Field counts its
        /// DefaultWidth instead, so a column of 100 and a full-width column with DefaultWidth 250
        /// give 371.
        /// </summary>
        private static int GetTableWidth(QueryEngineCore engine)
        {
            return engine.Columns.Sum(item =>
            {
                var itemWidth = item.Width;
                if (item.IsFullWidthColumn && item.Field != null) itemWidth = item.Field.DefaultWidth;
                return itemWidth;
            }) + 21;
        }
    }
}
