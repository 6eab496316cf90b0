/*
 * Shows a modal dialog for picking a payment method from the mokbudai records whose kodas is "A"
 * or "B", with the passed-in record preselected. GetControl builds the list descriptor and
 * subscribes to its Pick event, and OnFormShown forwards to it. The selection goes back to the
 * caller through the event args. Picking a row stores it in DataSource, clears Cancel and accepts
 * the dialog, while cancelling sets Cancel.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification.MokejimoBudai;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd.TaxPaymentPickerForm
{
    public class TaxPaymentPickerUiModelForm : UiModelForm
    {
        /// <summary>
        /// This starts as the caller's current record and is replaced by the picked row.
        /// </summary>
        private mokbudai dataSource;
        private TaxPaymentUiModelListDescriptor paymentTypesList;

        private DataSourceEventArgs eventArgs = null;

        public TaxPaymentPickerUiModelForm(DataSourceEventArgs eventArgs = null)
        {
            UiFormStyle = UiFormStyle.Dialog;
            CloseOnEscape = true;
            Text = Lang.GetString("WarningMokejimoBudai");
            this.eventArgs = eventArgs;
            dataSource = eventArgs.DataSource as mokbudai;
        }

        public override IUiControl GetControl()
        {
            IUiForm form = base.GetControl() as IUiForm;
            form.BackColor = Color.White;
            // The list descriptor is created here, so GetControl must run before OnFormShown,
            // which calls into it.
            paymentTypesList = new TaxPaymentUiModelListDescriptor(dataSource);
            paymentTypesList.Initialize(Factory);
            IUiControl paymentTypesListControl = paymentTypesList.GetControl();
            paymentTypesListControl.UiDockStyle = UiDockStyle.Top;
            // Control exists only after GetControl has been called on the descriptor, so the Pick
            // handler is attached after that call.
            paymentTypesList.Control.Pick += OnRecordPick;
            form.AddControl(paymentTypesListControl);

            // The dialog has a fixed 480 by 250 size, cannot be resized and does not save its
            // screen position.
            form.Size = new Size(480, 250);

            form.IsSaveLocationMode = false;
            form.Resizable = false;
            return form;
        }
        public override void OnFormShown()
        {
            base.OnFormShown();
            paymentTypesList.OnFormShown();
        }
        public override void OnCancelClick(object sender, EventArgs e)
        {
            if (eventArgs is not null)
                eventArgs.Cancel = true;
            base.OnCancelClick(sender, e);
        }
        public void OnRecordPick(object sender, PickEventArgs args)
        {
            dataSource = args.SelectedRow as mokbudai;
            // Cancel is cleared before the dialog is accepted, so the caller sees the pick even if
            // Cancel was set earlier.
            eventArgs.Cancel = false;
            eventArgs.DataSource = dataSource;
            base.OnAcceptClick(this, new EventArgs());
        }
    }

    public class TaxPaymentUiModelListDescriptor : UiModelListDescriptor<mokbudai>
    {
        private readonly mokbudai dataSource;
        private bool isFirstTimeLoaded = false;

        /// <summary>
        /// The rows are loaded once, when the descriptor is constructed, with an ORM filter of
        /// kodas in "A" and "B".
        /// </summary>
        public TaxPaymentUiModelListDescriptor(mokbudai dataSource) : base(new OrmEntityRow()
            .GetList<mokbudai>(MuitineApplication.Environment, new Fendezo.Klevas.Core.Orm.Expression()
            .In("kodas", new List<string> { "A", "B" })))
        {
            this.dataSource = dataSource;
            // The list is read-only: records cannot be created, cloned or edited, and no temporary
            // row is shown.
            AllwaysShowLinks = true;
            Behaviour = ListBehaviour.UpdateDataSource;
            HasTemporaryItem = false;
            CanCloneRecord = false;
            CanEditRecord = false;
            CanCreateNewRecord = false;
        }

        /// <summary>
        /// AfterListViewUpdate can run on every refresh. The flag limits preselecting the caller's
        /// record to the first update, so later refreshes do not move the selection back.
        /// </summary>
        protected override void AfterListViewUpdate()
        {
            base.AfterListViewUpdate();
            if (!isFirstTimeLoaded)
            {
                GridContents.SelectDataRow(dataSource);
                isFirstTimeLoaded = true;
            }
        }

        /// <summary>
        /// Two columns are shown: the code at width 40, and the full name at width 300, marked
        /// full-width and word-wrapped.
        /// </summary>
        protected override void InitializeComponent()
        {
            GridContents.IgnoreSetSelectedRow = true;
            this.Columns.Add(new UiListColumn(Lang.GetString("Kodas"), "kodas", QueryFieldType.String, 40));
            this.Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas"), "FullPavad", QueryFieldType.String, 300) { IsFullWidthColumn = true, WordWrap = true });
        }

        protected override IUiList GetListControl()
        {
            // The editable list control is used, with column resizing and row reordering turned
            // off.
            IUiList control = this.Factory.UserInterface.Lists.EditableList;
            control.CanResizeColumns = false;
            control.CanReorderRows = false;
            return control;
        }
        /// <summary>
        /// This override and the next three all return null, so the list supplies no footer,
        /// header, filter or picker header control.
        /// </summary>
        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            return null;
        }
        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return null;
        }
        protected override IUiGridHeaderControl GetPickerHeaderControl()
        {
            return null;
        }
    }
}
