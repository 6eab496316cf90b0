/*
 * Provides organisation list screens for any UserDB row type T. The descriptor shows rows through
 * a query template with a header toolbar and opens each row in an OrgaUiModelController. The list
 * form creates that descriptor. The picker form turns it into a chooser: Initialize stores the
 * caller's DataSourceEventArgs and builds a "kodas" picker descriptor, and GetControl attaches it
 * to the list. When a record is chosen, it is written back to both the event args and the picker.
 */
using System.Collections.Generic;
using System.Data;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB
{
    /// <summary>
    /// Keys records by record number and hides the condition selector in its query header.
    /// </summary>
    public class OrgaListUiModelDescriptor<T> : ClassificationListUiModelDescriptor<T> where T : UserDBOrmEntityRow
    {
        private ClassificationUiModelPickerDescriptor pickerDescriptor;

        public ClassificationUiModelPickerDescriptor PickerDescriptor { get => pickerDescriptor; set => pickerDescriptor = value; }

        /// <summary>
        /// A row that is not a UserDBOrmEntityRow reaches the controller as null.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            return new OrgaUiModelController(Factory, dataEngine as UserDBOrmEntityRow) { IsEditMode = true };
        }

        public OrgaListUiModelDescriptor() : base()
        {
        }


        /// <summary>
        /// The template type is QueryOrgaTemplate&lt;&gt; closed over T; for example, T = SomeRow
        /// gives QueryOrgaTemplate&lt;SomeRow&gt;.
        /// </summary>
        public OrgaListUiModelDescriptor(System.Func<IUiModelController, Fendezo.Klevas.Core.Controls.IUiModelDescriptor> descriptorGetter)
                : base(descriptorGetter, QueryViewTemplateCreator.Create(typeof(QueryOrgaTemplate<>), typeof(T)))
        {

        }

        public override void Initialize(Factory factory)
        {
            // Assigned ahead of base.Initialize so the flag is already set while the base
            // initializes.
            PrimaryKeyByRecordNumber = true;
            base.Initialize(factory);
        }
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            // All with the ConditionSelector bit cleared shows every toolbar control except the
            // condition selector.
            QueryListHeaderUserControl control = new QueryListHeaderUserControl(QueryEngineCore, GridContents)
            {
                ToolbarControls = QueryToolbarControls.All & ~QueryToolbarControls.ConditionSelector
            };
            control.Initialize(Factory);

            return control.GetControl() as IUiGridHeaderControl;
        }

        protected override IUiGridHeaderControl GetPickerHeaderControl()
        {
            // With AlwaysSimpleHeader the base picker header is used; otherwise the picker gets
            // the same query header as the grid.
            if (AlwaysSimpleHeader)
                return base.GetPickerHeaderControl();

            QueryListHeaderUserControl control = new QueryListHeaderUserControl(QueryEngineCore, GridContents)
            {
                ToolbarControls = QueryToolbarControls.All & ~QueryToolbarControls.ConditionSelector
            };
            control.Initialize(Factory);

            return control.GetControl() as IUiGridHeaderControl;

        }
    }



    public class OrgaListUiModelForm<T> : ClassificationListUiModelForm<T> where T : UserDBOrmEntityRow
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            UiModelBaseListDescriptor descriptor = new OrgaListUiModelDescriptor<T>(this.DescriptorGetter);
            return descriptor;
        }
        public OrgaListUiModelForm(System.Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter)
        {




        }

    }



    public class OrgaListPickerUiModeForm<T> : OrgaListUiModelForm<T> where T : UserDBOrmEntityRow
    {
        /// <summary>
        /// Supplied by Initialize; receives the chosen row as its DataSource.
        /// </summary>
        DataSourceEventArgs eventArgs;
        ClassificationUiModelPickerDescriptor pickerDescriptor;

        public OrgaListPickerUiModeForm(System.Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter)
        {
            UiFormStyle = UiFormStyle.Normal;
            InitialSize = new System.Drawing.Size(1000, 600);
            CloseOnEscape = true;
        }

        protected override UiModelBaseListDescriptor GetListDescriptor()
        {


            // The base builds an OrgaListUiModelDescriptor<T>; here it is switched to choose mode,
            // and choices are routed to OnRecordChooseEvent.
            UiModelBaseListDescriptor descriptor = base.GetListDescriptor();
            descriptor.IsChooseMode = true;
            descriptor.Behaviour = ListBehaviour.ControlPicker;
            descriptor.RecordChooseEvent += OnRecordChooseEvent;

            return descriptor;

        }

        /// <summary>
        /// Pushes eventArgs.DataSource into the list descriptor's picker. It does nothing until
        /// Initialize has supplied eventArgs. It runs from GetControl and after each choice.
        /// </summary>
        private void SetPickedRow()
        {
            if(eventArgs != null)
            {
                var descriptor = ListDescriptor as OrgaListUiModelDescriptor<T>;
                descriptor.PickerDescriptor.PickedRow = eventArgs.DataSource;
            }
        }

        /// <summary>
        /// Reads the chosen rows straight from the list descriptor and gives null before one
        /// exists; assignments are discarded.
        /// </summary>
        public override List<DataRow> ChoosenRecords
        {
            get
            {
                if (ListDescriptor == null)
                    return null;

                return ListDescriptor.ChosenRecords;
            }

            set
            {
            }
        }

        public override void OnRecordChooseEvent(object sender, System.EventArgs e)
        {
            // Only the first chosen row is used: with three rows chosen, ChoosenRecords[0] becomes
            // PickedRecord. If it does not convert to T, DataSource is set to null. eventArgs must
            // already be set by Initialize.
            if (ChoosenRecords != null && ChoosenRecords.Count > 0 && CanChooseRecord())
            {
                PickedRecord = ListDescriptor.GetOrmEntityRow(ChoosenRecords[0]) as T;
                if (PickedRecord != null)
                    eventArgs.DataSource = PickedRecord;
                else
                    eventArgs.DataSource = null;

                // The base handler runs first, and only then is the picker updated.
                base.OnRecordChooseEvent(sender, e);
                SetPickedRow();
            }
        }

        /// <summary>
        /// A subscriber vetoes a choice by setting Cancel on the CancelEventArgs; with no
        /// subscribers every choice is allowed.
        /// </summary>
        public event System.EventHandler AdditionalCheckIfCanChooseRecord;
        private bool CanChooseRecord()
        {
            var args = new System.ComponentModel.CancelEventArgs();
            AdditionalCheckIfCanChooseRecord?.Invoke(this, args);

            return !args.Cancel;
        }


        /// <summary>
        /// Call before GetControl and before any choice. It stores eventArgs and builds a picker
        /// over T's "kodas" field that uses an upper-case text box.
        /// </summary>
        public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {


            Initialize(factory);
            this.eventArgs = eventArgs;

            pickerDescriptor = new ClassificationUiModelPickerDescriptor(new DocumentReferenceItem<string>(typeof(T), "kodas",
                                null, "", null, "Value"),
                                () => Factory.UserInterface.TextBoxes.UpperCaseTextBox);

            pickerDescriptor.Initialize(factory);

            var x = pickerDescriptor.GetControl() as IUiPickerControl;
        }

        public override IUiControl GetControl()
        {

            // Once the base control is built, the Initialize picker is attached to both the grid
            // contents and the list descriptor, and any current DataSource is pushed into it.
            IUiControl control = base.GetControl();



            var descriptor = ListDescriptor as OrgaListUiModelDescriptor<T>;
            descriptor.GridContents.PickerModel = pickerDescriptor;
            descriptor.PickerDescriptor = pickerDescriptor;
            SetPickedRow();

            return control;
        }



    }
}
