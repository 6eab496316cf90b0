/*
 * Describes the read-only grid for the backup list: three columns, no header, footer or filter
 * controls, and every editing operation turned off.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Application.Backup
{
    public class BackupsManagerUiModelListDescriptor : UiModelListDescriptor<OrmEntityRow>
    {
        public BackupsManagerUiModelListDescriptor(OrmEntity<BackupFileInfoRow> dataSource) : base(dataSource)
        {
            EditType = ListEditType.Inline;
            CanCreateNewRecord = false;
            CanDeleteRecord = false;
            CanEditRecord = false;
            CanCloneRecord = false;
            // Several rows can be selected, but the form's actions read only SelectedRow.
            EnableMultipleRowsSelection = true;
            HasTemporaryItem = false;
        }

        /// <summary>
        /// The column field names must match the row's Name, Time and Size. Name takes the spare
        /// width.
        /// </summary>
        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Lang.GetString("Vardas"), "Name", QueryFieldType.Text, 150, false) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Laikas"), "Time", QueryFieldType.Date, 200, false));
            Columns.Add(new UiListColumn(Lang.GetString("DiskSpaceRequired"), "Size", QueryFieldType.Text, 200, false));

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
            return null;
        }
    }
}
