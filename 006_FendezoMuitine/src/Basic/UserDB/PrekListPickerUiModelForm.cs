/*
 * A fixed-size chooser window over orgaprk rows, tied to a caller's DataSourceEventArgs.
 * Initialize(factory, eventArgs) stores that object. Its Area places the window, and its
 * DataSource seeds the selection, either as an orgaprk or as a KpnBase looked up by code. Its
 * SearchText and PickerModel are copied into the grid when the list loads its settings.
 * SetActiveRow runs after the form loads and after every list load through PrekListUiModelForm.
 * For parallel queries, another handler also runs it once, on the first load. Choosing a row
 * writes the picked record back into the shared DataSource before base handling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class PrekListPickerUiModelForm : PrekListUiModelForm<Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk>
    {
        private DataSourceEventArgs eventArgs;
        /// <summary>
        /// Makes the parallel-query load handler select the row only on the first completed load.
        /// It is never reset.
        /// </summary>
        private bool isFirstDataLoaded = false;
        public PrekListPickerUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) :
            base(descriptorGetter)
        {
            UiFormStyle = UiFormStyle.Locatable | UiFormStyle.NoMaximizeBox;
            CloseOnEscape = true;
        }

        public override IUiControl GetControl()
        {
            var iUiForm = (IUiForm)base.GetControl();
            iUiForm.IsSaveLocationMode = false;
            iUiForm.AutoAdjustDimensions = false;
            iUiForm.Size = new System.Drawing.Size(800,400);
            iUiForm.MinimizeBox = false;
            iUiForm.MaximizeBox = false;
            return iUiForm;
        }

        /// <summary>
        /// Selects the caller's row once the form has loaded, on top of the selections made after
        /// each data load.
        /// </summary>
        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();

            SetActiveRow();
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            // With no eventArgs, or an empty Area, the window is centred instead of being placed
            // against the caller's control rectangle.
            if (eventArgs != null && !eventArgs.Area.IsEmpty)
                form.AdjustLocationByControlRectangle(eventArgs.Area);
            else
                AutoCenter = true;
        }
        
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = base.GetListDescriptor();

            descriptor.IsChooseMode = true;
            descriptor.Behaviour = ListBehaviour.ChooseRecord;
            
            descriptor.RecordChooseEvent += OnRecordChooseEvent;

            // This handler is added on top of the every-load handler from PrekListUiModelForm, and
            // it acts only on the first load.
            if (descriptor.IsParallelQuery)
            {
                descriptor.ListDataLoadFinished += () =>
                {
                    if (isFirstDataLoaded)
                        return;
                    
                    SetActiveRow();
                    isFirstDataLoaded = true;
                };
            }
            // Wired only when eventArgs is already set at the moment the descriptor is built.
            if (eventArgs != null)
            {
                descriptor.LoadSettingsEvent += (sender, e) =>
                {
                    // Blank or whitespace search text clears the quick search. Otherwise the
                    // trimmed text is wrapped in parentheses, so "  ab1 " becomes "(ab1)".
                    if (string.IsNullOrWhiteSpace(eventArgs?.SearchText))
                        descriptor.GridContents.QuickSearchText = "";
                    else
                        descriptor.GridContents.QuickSearchText = $"({eventArgs?.SearchText?.Trim()})";

                    var queryEngine = descriptor.GetQueryEngine();
                    queryEngine.QuickSearchClearIfNoRows = true;

                    // The caller's picker model is passed to the grid only when the template's
                    // ExecuteType is something other than Query.
                    if (queryEngine != null && queryEngine.QueryTemplateCore.ExecuteType != QueryExecuteType.Query)
                        descriptor.GridContents.PickerModel = eventArgs.PickerModel;

                    // Tells the grid which row the caller currently holds.
                    descriptor.GridContents.PickedRow = eventArgs?.DataSource;

                };
            }
            return descriptor;
        }

        /// <summary>
        /// Always read live from the list descriptor, and null while there is none. Assignments are
        /// ignored.
        /// </summary>
        public override List<DataRow> ChoosenRecords
        {
            get
            {
                return ListDescriptor?.ChosenRecords;
            }
            set
            {}
        }

        public override void OnRecordChooseEvent(object sender, EventArgs e)
        {
            // Only the first chosen row is used. When nothing is chosen, eventArgs is left
            // untouched and the base handler is not called.
            if (ChoosenRecords != null && ChoosenRecords.Count > 0)
            {
                PickedRecord = ListDescriptor
                    .GetOrmEntityRow(ChoosenRecords[0]) as Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk;
                
                if (PickedRecord != null)
                    eventArgs.DataSource = PickedRecord;
                else
                    eventArgs.DataSource = null;

                base.OnRecordChooseEvent(sender, e);
            }
        }

        public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            base.Initialize(factory);
            this.eventArgs = eventArgs;
        }

        protected override void SetActiveRow()
        {
            base.SetActiveRow();
            
            // An orgaprk in DataSource is selected directly. Otherwise a KpnBase is resolved
            // through the first 10 characters of its ident, so "ABCDEFGHIJKL" looks up the kodas
            // "ABCDEFGHIJ".
            var record = eventArgs.DataSource as Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk;

            if (record == null)
            {
                var ipyrasas = eventArgs.DataSource as KpnBase;

                if (ipyrasas != null)
                {
                    record =
                        new OrmEntityRow().GetRecord<Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk>(
                            MuitineApplication.Environment, new Expression()
                                .Eq(nameof(orgaprk.kodas),
                                    ipyrasas.ident.SubstringOrEmpty(0, 10)));
                }
            }
            
            
            // When no record is found, the selection made by base.SetActiveRow is kept.
            if (record != null)
                ListDescriptor.GridContents.SelectDataRow(record);
        }
    }
}
