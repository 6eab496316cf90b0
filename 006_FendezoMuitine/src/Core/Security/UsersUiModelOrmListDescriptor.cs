/*
 * Describes the users grid, with code, name and time columns and connected users shown in bold.
 * The header has only Add and Find plus a copy-parameters action, and there is no filter or footer
 * bar. Editing and preview both use the user descriptor and differ only in IsEditMode. New rows
 * are created empty, and existing ones are reloaded live by code. Deletion flags the row and
 * writes it to the database.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Framework.Resources;
using System;
using System.Drawing;
using System.Linq;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Security
{
    public class UsersUiModelOrmListDescriptor : UiModelListDescriptor<muitvart>
    {
        private readonly OrmEntity<muitvart> usersList;

        public UsersUiModelOrmListDescriptor(OrmEntity<muitvart> usersList) : base(usersList)
        {
            this.usersList = usersList;
            CanReorderColumns = true;
            CanResizeColumns = false;
            EnableMultipleRowsSelection = false;
            // Edits work on database rows, and multiple selection is off, so CopyParameter's first
            // selected row is the only one.
            IsDatabaseRowEditMode = true;
        }

        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            return new UserUiModelController(Factory, dataEngine)
            {
                IsEditMode = true
            };
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Klevas.Lang.GetString("Kodas"), nameof(muitvart.user_kod), width: 50) );
            Columns.Add(new UiListColumn(Klevas.Lang.GetString("Vardas"), nameof(muitvart.user_name), width: 120) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Klevas.Lang.GetString("Laikas"), nameof(muitvart.user_logt), width: 100));
        }

        protected override CellFormat GetRowFormat(object item)
        {
            var cellFormat = base.GetRowFormat(item);
            var rowData = (muitvart)item;
            // The bold font is derived from the row's current font, keeping its family and size.
            if (rowData.IsConnected) cellFormat.Font = new System.Drawing.Font(cellFormat.Font, FontStyle.Bold);
            return cellFormat;
        }

        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var ent = new Klevas.Core.Controls.Grid.ListHeaderUserControl(GridContents);
            ent.ToolbarControls = QueryToolbarControls.Add | QueryToolbarControls.Find;
            ent.AlwaysShowSmallButtons = true;
            ent.Initialize(Factory);
            // The header calls back into AdditionalRibbonInitialize, which appends the
            // copy-parameters action to its actions drop-down.
            ent.AdditionalRibbonInitialize = AdditionalRibbonInitialize;

            var control = (IUiGridHeaderControl)ent.GetControl();
            return control;
        }

        private void AdditionalRibbonInitialize(Klevas.Core.Controls.Grid.ListHeaderUserControl header)
        {
            // A separator sets the copy action apart from the existing entries in the actions
            // drop-down.
            header.ActionsButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            var copyParameterButton = header.GetEditButton(BitmapResources.PlusAdd, (sender, e) => { CopyParameter(); }, 
                Klevas.Lang.GetString("KopijuotiParametrus"), Klevas.Lang.GetString("KopijuotiParametrus"));
            header.ActionsButton.UiDropDownItems.Add(copyParameterButton);
        }

        public void CopyParameter()
        {
            // The selection is checked inside the dialog factory. With no row selected, the
            // exception carrying the localized message is raised there, and no copy form is built.
            UiSystem.ShowDialog(() =>
            {
                var selectedRecord = GetSelectedRows().FirstOrDefault();
                if (selectedRecord == null) throw new Exception( 
                    Klevas.Lang.GetString("YouNeedToSelectAtLeastOneRecord"));
                var form = new ParameterCopyToUiModelForm();
                // The selected user becomes the form's data row, and its code becomes the default
                // source user in the copy controller.
                form.Initialize(UiSystem.Instance.Factory, selectedRecord);
                form.InitialSize = new Size(400, 180);
                return form.GetControl() as IUiForm;
            });
        }

        public override IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
        {
            // Both panels get the same controller type, and only IsEditMode separates the edit
            // form from the preview.
            controller.IsEditMode = true;
            return new UserUiModelDescriptor((UserUiModelController)controller);
        }

        protected override IUiModelDescriptor GetPreviewUiModelDescriptor(IUiModelController controller)
        {
            controller.IsEditMode = false;
            IUiModelDescriptor controlData = new UserUiModelDescriptor((UserUiModelController)controller);
            return controlData;
        }

        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
        {
            base.DeleteData(uiGridEditOperationType, data, rectangle, showDeleteWarning);
        }

        protected override void OnDeleteData(OrmEntityRowCore row)
        {
            base.OnDeleteData(row);
            // After the base handling, the row is flagged as deleted and immediately written with
            // UpdateDatabase.
            row.IsDeleted = true;
            row.UpdateDatabase();
        }

        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data,
            AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            var userData = data as muitvart;
            muitvart row = null;
            // Adding creates a record with a null identity and applies the caller's extra-value
            // callback. Every other operation loads the user by user_kod in Live mode.
            if (uiGridEditOperationType == UiGridEditOperationType.Add)
                row = OrmEntityRowCore.CreateRecordByIdentity<muitvart>(Klevas.FendezoApplication.EnvironmentCore, null, DocumentEngineMode.Default, setAdditionalValuesFunction: setAdditionalValuesFunction);
            else
                row = new muitvart().GetRecordByIdentity<muitvart>(Klevas.FendezoApplication.EnvironmentCore, userData.user_kod, DocumentEngineMode.Live);
            return row;
        }

        /// <summary>
        /// The identity is the user code, as in GetOrmEntityRow, and the record is fetched in Live
        /// mode.
        /// </summary>
        protected override OrmEntityRowCore GetOrmEntityRowByIdentity(object identity) => new muitvart().GetRecordByIdentity<muitvart>(
            MuitineApplication.Environment, identity, DocumentEngineMode.Live);
    }
}
