/*
 * Shows a grid list of ORM rows of type T in a form and, in the picker subclass, lets the user
 * choose one row and hand it back to the caller. ArchiveListUiModelForm builds its list descriptor
 * from an optional factory or from an ArchiveListUiModelDescriptor<T>, passing the edit-form
 * getter along, and takes its caption from Kind or from the descriptor.
 * ArchivePickerListUiModelForm receives a DataSourceEventArgs in Initialize and uses its filter,
 * order and screen area to build and place the form. When a row is chosen, the picker writes that
 * record back into the DataSource of the same DataSourceEventArgs. QueryArchiveTemplate gives
 * queries a 50-row limit that loads further rows as the grid scrolls.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ArchiveListUiModelForm<T> : DataListUiModelForm<T>, IArchiveForm where T : OrmEntityRow
    {
        /// <summary>
        /// Edit-form getter handed to whichever descriptor GetListDescriptor builds and exposed
        /// read-only as DescriptorGetter; it stays null unless the constructor receives one.
        /// </summary>
        private Func<MuitineDocumentEditArgs, UiModelForm> formGetter = null;
        private readonly string defaultFilter;
        /// <summary>
        /// Becomes true in OnFormShown, so OnFormActivated raises the selected-row change only for
        /// activations after the form has first been shown.
        /// </summary>
        private bool isFormShown = false;
        /// <summary>
        /// Optional descriptor factory; when set it replaces the default
        /// ArchiveListUiModelDescriptor&lt;T&gt;, and archiveListDescriptor is then null unless the
        /// factory returns that same type.
        /// </summary>
        private readonly Func<Func<MuitineDocumentEditArgs, UiModelForm>, UiModelBaseListDescriptor> listDescriptorGetter;
        /// <summary>
        /// Builds a new descriptor on each call, choosing the factory if one was given, and applies
        /// defaultFilter only when it is not null or empty.
        /// </summary>
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            UiModelBaseListDescriptor listDescriptor;
            if (listDescriptorGetter != null)
                listDescriptor = listDescriptorGetter(formGetter);
            else
                listDescriptor = new ArchiveListUiModelDescriptor<T>(formGetter);
            if (!string.IsNullOrEmpty(defaultFilter))
            {
                listDescriptor.DefaultFilter = defaultFilter;
                // The filter text is assigned first, because DefineDefaultFilter runs after it and
                // is given no argument of its own.
                listDescriptor.DefineDefaultFilter(null);
            }
            return listDescriptor;
        }

        public override IUiControl GetControl()
        {
            // With the `as` cast, a base control that is not an IUiForm leaves form null; no key
            // handler is attached in that case and null is returned.
            var form = base.GetControl() as IUiForm;
            SetFormCaption();
            if (form != null)
            {
                form.KeyUpped += (sender, e) =>
                {
                    if (e is KeyPressedEventArgs args)
                    {
                        // Ctrl together with the character "R" opens the template editor; any
                        // other key is ignored here.
                        if (args.Control && args.KeyPressedChar == "R")
                        {
                            EditTemplate();
                        }
                    }
                };
                form.Text = Text;
            }
            return form;
        }

        private void EditTemplate()
        {
            // ShowForm receives a factory, and the report list form is initialized with the UI
            // factory before GetControl is asked for its window.
            Klevas.Core.Application.UiSystem.ShowForm(() =>
            {
                UiModelForm uiModelForm = new Klevas.Core.Reports.QueryReport.QueryReportListUiModelListWithPreviewForm();
                uiModelForm.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory);
                IUiForm form = uiModelForm.GetControl() as IUiForm;
                return form;
            });
        }

        public Func<MuitineDocumentEditArgs, UiModelForm> DescriptorGetter
        {
            get
            {
                return formGetter;
            }
        }

        public T PickedRecord { get; set; }
        public ArchiveKind Kind { get; private set; }

        /// <summary>
        /// The forma argument is not read here. SetFormCaption also runs in GetControl and
        /// OnFormLoad, so for kinds other than the three with fixed captions, the caption follows
        /// ListDescriptor.FormCaption as it stands at each call.
        /// </summary>
        public ArchiveListUiModelForm(ArchiveKind kind, Func<MuitineDocumentEditArgs, UiModelForm> descriptorGetter = null, Func<Func<MuitineDocumentEditArgs, UiModelForm>, UiModelBaseListDescriptor> listDescriptorGetter = null, string defaultFilter = null, int forma = 0)
        {
            Kind = kind;
            this.listDescriptorGetter = listDescriptorGetter;
            this.defaultFilter = defaultFilter;
            formGetter = descriptorGetter;
            SetFormCaption();
        }

        public Core.ModuleEngine Module
        {
            get
            {
                // When no descriptor exists yet, a new one is built only to be read and is not
                // kept, so any override of GetListDescriptor runs in full here.
                var listDescriptor = ListDescriptor ?? GetListDescriptor();
                // Reads a public property named Module through reflection, so any descriptor type
                // with such a property of type ModuleEngine works; otherwise the result is null.
                var res = listDescriptor?.GetType()?.GetProperty("Module")?.GetValue(listDescriptor) as Core.ModuleEngine;
                if (res == null)
                {
                    res = null;
                }
                return res;
            }
        }

        /// <summary>
        /// The caption is recomputed after the base load, because the descriptor may exist by now,
        /// and is copied into UiForm.Text.
        /// </summary>
        public override void OnFormLoad()
        {
            base.OnFormLoad();
            SetFormCaption();
            UiForm.Text = Text;
            // The close handler is subscribed only when the descriptor is an
            // ArchiveListUiModelDescriptor<T>; the clone request check runs with true on load and
            // with false on each activation.
            if (archiveListDescriptor != null)
                archiveListDescriptor.CloseFormEvent += (sender, e) => Close();
            archiveListDescriptor?.CheckCloneRequest(true);
        }

        /// <summary>
        /// Precedence: the three kinds Bdk, BdkLaikina and Cle get fixed localized strings, then a
        /// non-blank descriptor FormCaption, then the base caption.
        /// </summary>
        protected override void SetFormCaption()
        {
            if (Kind == ArchiveKind.Bdk)
            {
                Text = Klevas.Lang.GetString("IvezimoIsvezimoDBKArchyvas");
            }
            else if (Kind == ArchiveKind.BdkLaikina)
            {
                Text = Klevas.Lang.GetString("BDKLaikinamArchyvas");
            }
            else if (Kind == ArchiveKind.Cle)
            {
                Text = Klevas.Lang.GetString("CleArchyve");
            }
            else if (!string.IsNullOrWhiteSpace(ListDescriptor?.FormCaption))
            {
                Text = ListDescriptor?.FormCaption;
            }
            else
                base.SetFormCaption();
        }

        /// <summary>
        /// Null whenever ListDescriptor is missing or is of another descriptor type, so every use
        /// goes through a null check.
        /// </summary>
        private ArchiveListUiModelDescriptor<T> archiveListDescriptor
        {
            get => ListDescriptor as ArchiveListUiModelDescriptor<T>;
        }

        public override void OnFormActivated()
        {
            base.OnFormActivated();
            if (isFormShown)
                ListDescriptor.GridContents.OnSelectedRowChange(this, new EventArgs());
            archiveListDescriptor?.CheckCloneRequest(false);
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            isFormShown = true;
        }
    }

    /// <summary>
    /// Choose-mode variant that stays on top, closes on Escape and reports the picked row through
    /// the DataSourceEventArgs given to Initialize.
    /// </summary>
    public class ArchivePickerListUiModelForm<T> : ArchiveListUiModelForm<T> where T : OrmEntityRow
    {
        public ArchivePickerListUiModelForm(ArchiveKind kind, Func<MuitineDocumentEditArgs, UiModelForm> formGetter = null, int forma = 0)
            : base(kind, formGetter)
        {
            UiFormStyle = UiFormStyle.AlwaysOnTop;
            CloseOnEscape = true;
        }


        /// <summary>
        /// Assigned in Initialize(factory, eventArgs); supplies the area, default filter and order,
        /// and DataSource, and receives the picked record.
        /// </summary>
        private DataSourceEventArgs eventArgs = null;

        protected override string GetCaption()
        {
            return "";
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        /// <summary>
        /// When eventArgs has a non-empty Area, the window is placed relative to that rectangle;
        /// otherwise it is centred.
        /// </summary>
        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            form.UiBorderStyle = UiBorderStyle.Fixed3D;
            if (eventArgs != null && !eventArgs.Area.IsEmpty)
            {
                form.AdjustLocationByControlRectangle(eventArgs.Area);
            }
            else
            {
                AutoCenter = true;
            }
        }

        /// <summary>
        /// Turns the base descriptor into a chooser with no quick filter or grid lines and
        /// subscribes to record choice. A filter and order from eventArgs replace the base
        /// defaults.
        /// </summary>
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            UiModelBaseListDescriptor res = base.GetListDescriptor();
            res.IsChooseMode = true;
            res.Behaviour = ListBehaviour.WithOpenForm;
            res.RecordChooseEvent += OnRecordChooseEvent;
            res.HasQuickFilter = false;
            res.HasGridLines = false;
            if (eventArgs != null)
            {
                res.DefaultFilter = eventArgs.DefaultFilter;
                res.DefaultOrder = eventArgs.DefaultOrder;
                res.DefineDefaultFilter(null);
            }
            return res;
        }

        protected override void SetActiveRow()
        {
            base.SetActiveRow();
            // Preselects the row matching the current eventArgs.DataSource value.
            ListDescriptor.GridContents.SelectDataRow(eventArgs.DataSource);
        }

        /// <summary>
        /// Always read live from the descriptor, and null before one exists; the setter discards
        /// whatever it is given.
        /// </summary>
        public override List<DataRow> ChoosenRecords
        {
            get
            {
                if (ListDescriptor == null)
                {
                    return null;
                }

                return ListDescriptor.ChosenRecords;
            }

            set
            {
            }
        }

        /// <summary>
        /// Does nothing when no row is chosen. Otherwise the first chosen row is converted to T and
        /// stored in both PickedRecord and eventArgs.DataSource, with null when the conversion
        /// fails. This happens before the base handler, so the base handler sees the new value.
        /// </summary>
        public override void OnRecordChooseEvent(object sender, EventArgs e)
        {
            if (ChoosenRecords != null && ChoosenRecords.Count > 0)
            {
                PickedRecord = ListDescriptor.GetOrmEntityRow(ChoosenRecords[0]) as T;
                if (PickedRecord != null)
                    eventArgs.DataSource = PickedRecord;
                else
                    eventArgs.DataSource = null;
                base.OnRecordChooseEvent(sender, e);
            }
        }

        /// <summary>
        /// Sizes the window from the grid or query, then clamps width to 400..800 and height to
        /// 200..600. Example: classificator rows 700 high give 750, cut to 600; columns 300 wide
        /// give 321, raised to 400. For another query, columns of 50, 120 and 300 give width 491,
        /// with height fixed at 600.
        /// </summary>
        public override IUiControl GetControl()
        {
            IUiControl form = base.GetControl();
            Klevas.Core.Query.QueryEngineCore query = ListDescriptor.GetQueryEngine();
            int height = 0;
            int width = 0;
            if (query == null || query.QueryTemplateCore.ExecuteType == Klevas.Core.Query.QueryExecuteType.Classificator)
            {
                height = ListDescriptor.Control.GetRowsHeight() + 50;
                width = ListDescriptor.Control.GetColumnsWidth() + 21;
            }
            else
            {
                height = 600;
                width = query.Columns.Sum(item => item.Width) + 21;
            }
            if (height > 600)
                height = 600;
            if (width > 800)
                width = 800;
            if (width < 400)
                width = 400;
            if (height < 200)
                height = 200;
            form.Size = new System.Drawing.Size(width, height);

            return form;
        }

        /// <summary>
        /// eventArgs is assigned only after the base Initialize returns, so anything that
        /// Initialize(factory) runs sees the earlier value of the field.
        /// </summary>
        public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            Initialize(factory);
            this.eventArgs = eventArgs;
        }
    }

    /// <summary>
    /// Query template whose DefaultSetting turns off select-all, caps loading at 50 rows and loads
    /// more as the user scrolls.
    /// </summary>
    public class QueryArchiveTemplate<T> : Klevas.Core.Query.QueryViewTemplate<T> where T : OrmEntityRow, new()
    {
        public QueryArchiveTemplate()
        {
        }

        protected override void DefaultSetting(Klevas.Core.Query.QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            setting.SelectAllRecords = 0;
            setting.Limit = 50;
            setting.LoadRecordsType = Klevas.Core.Query.LoadRecordsType.OnScrollDynamic;
        }

        /// <summary>
        /// Left empty without calling base, so no options from the base template apply.
        /// </summary>
        protected override void SetOptions()
        {
        }
    }
}
