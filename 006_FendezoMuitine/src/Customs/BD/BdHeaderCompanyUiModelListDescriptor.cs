/*
 * Defines the grid of company rows in a BD header: five columns bound to row fields, edited in a
 * modal side window built by a BdHeaderCompanyUiModelDescriptor. EditData records the operation
 * and clears a saved flag, and OnEditEnd sets that flag. ConfigureEditForm reads both values: on
 * save the form's company is copied into the current row, and when an add ends with a save,
 * closing the window requests another new record.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.Bd.Header;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Drawing;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdHeaderCompanyUiModelListDescriptor : BdHeaderListUiModelDescriptor<BDHeaderListItem>
    {
        /// <summary>
        /// Operation type of the most recent edit, taken from the event args; ConfigureEditForm
        /// attaches the repeat-add handler only when it is Add.
        /// </summary>
        private UiGridEditOperationType lastEditAction = UiGridEditOperationType.Edit;
        /// <summary>
        /// True once OnEditEnd has run for the current edit; EditData resets it, so a window closed
        /// before that point starts no new record.
        /// </summary>
        private bool isFormSaved = false;

        public BdHeaderCompanyUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list)
            : base(document, list, (controller) => new Header.BdHeaderCompanyUiModelDescriptor(controller as Header.BdHeaderListUiModelController)) { }


        protected override void InitializeComponent()
        {
            EditType = ListEditType.SideWindow;
            IsEditFormModal = true;
            Columns.Add(new UiListColumn(Lang.GetString("EilNr"), "EilNr", QueryFieldType.String, 40));
            Columns.Add(new UiListColumn(Lang.GetString("EORIKodas"), "FImek_Kod", QueryFieldType.String, 130));
            Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas"), "FPavad", QueryFieldType.String, 250) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Adresas"), "FAdres", QueryFieldType.String, 150) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Prekes"), "FprLst", QueryFieldType.String, 100));
        }

        protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
        {
            lastEditAction = e.OperationType;
            isFormSaved = false;
            base.EditData(uiGridEditOperationType, data, e);
        }

        protected override void OnEditEnd()
        {
            base.OnEditEnd();
            isFormSaved = true;
        }

        protected override void ConfigureEditForm(IUiForm editForm, Rectangle rectangle)
        {
            // On save, the edited copy's company is copied into the row being edited, its own
            // boxes (the list's columns) are filled from it, and the row is validated again.
            base.ConfigureEditForm(editForm, rectangle);
            ((IUiEditContainer)editForm).SaveEvent += () =>
            {
                (CurrentEditRow as BDHeaderListItem).Company
                    .Fill((((UiModelDataForm)(((IUiControl)editForm).Model as BdHeaderItemUiModelForm)).DataSource as BDHeaderListItem).Company);
                (CurrentEditRow as BDHeaderListItem).UpdateFields();

                (CurrentEditRow as BDHeaderListItem).ValidateRecord();
            };
            if (lastEditAction == UiGridEditOperationType.Add)
            {
                (editForm as IUiWindow).Closed += (sender, e) =>
                {
                    // This handler runs on every close of an add window but continues only if
                    // OnEditEnd set the flag; the new record request uses an Add operation over
                    // GridContents with no row data.
                    if (isFormSaved)
                        UiSystem.StartNew(() => this.OnNewRecord(
                                    this,
                                    new UiGridEditEventArgs(UiGridEditOperationType.Add, GridContents, null, null)));
                };
            }
        }
    }
}
