/*
 * Defines the query behind a shipment's detail list in the preview form: its query id, the DD
 * field prefix, a joined declaration view and two layouts. The default layout lists rows by their
 * own sequence number, with LRN and MRN as plain columns. The grouped layout groups rows under
 * their declaration. GetSettingGuidByShipmentState maps a shipment's registration state to the
 * grouped setting's guid or to SystemGuid, and the preview list uses that guid to pick the setting
 * before each load. Saving the query is turned off.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Dtar
{
    public class DtarDetailPreviewQuery : DtarTableQuery<DtarDetail>
    {
        protected override string SystemFilterGuid => "5CD4235D-1F63-4B30-BFD0-38B36A4374E1";
        protected override string SystemGuid => "EB3A7161-9952-4F56-916B-6D0A1703B795";
        /// <summary>
        /// This guid links the setting registered in DefineSettings to
        /// GetSettingGuidByShipmentState, which returns it for registered shipments.
        /// </summary>
        protected string GroupedByDeclarationsGuid => "A54D2D52-0261-41A9-8FE8-A7281760F588";

        public DtarDetailPreviewQuery() : base()
        {
            CanSave = false;
        }

        protected override void SetKeyInfo()
        {
            // Set before the base call, so the base key setup runs with this id in place.
            QueryId = "DtarHeadDetail";
            base.SetKeyInfo();
        }

        public override void Initialize()
        {
            // The prefix is set before base.Initialize, so initialization runs with it already in
            // effect.
            UsePrefix = true;
            Prefix = "DD";
            base.Initialize();
        }

        protected override void DefineSettings()
        {
            base.DefineSettings();
            Settings.Add(QuerySettingCore.CreateSystem(this, "Grouped", Lang.GetString("Grouped"), GroupedByDeclarationsSetting, GroupedByDeclarationsGuid));
        }

        private void GroupedByDeclarationsSetting(QuerySettingCore setting)
        {
            // Rows are grouped by IDDDBD, and each group header shows the fields added below.
            setting.Groups.Add(new GroupItem(setting, Fields["IDDDBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["SEQUENCENUMBERDDBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["STATEDDBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["CURRENCYDDBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["BRUTTODDBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["AMOUNTOFPIECESDDBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["LRNDDBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["MRNDDBD"]));

            setting.Columns.Add(new ColumnItem(setting, Fields["DECLARATIONSEQUENCEDD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["COMMODITYCODEDD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["DESCRIPTIONDD"], 350) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["INVOICEVALUEDD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["CURRENCYDD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["ADDITIONALAMOUNTDD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["ADDITIONALUNITDD"], 50));

            // Sorts on SEQUENCENUMBERDDBD, then DECLARATIONSEQUENCEDD, then D321DD, each
            // ascending. A later key only orders rows that tie on all the earlier ones.
            setting.Sort.Add(new SortItem(null, Fields["SEQUENCENUMBERDDBD"], QuerySortType.Ascending));
            setting.Sort.Add(new SortItem(null, Fields["DECLARATIONSEQUENCEDD"], QuerySortType.Ascending));
            setting.Sort.Add(new SortItem(null, Fields["D321DD"], QuerySortType.Ascending));
            setting.Summary.Add(new SummaryItem(setting, Fields["INVOICEVALUEDD"]));
            setting.SelectAllRecords = 1;
            setting.Limit = 10;
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            // Unlike the grouped layout, this one shows each row's own SEQUENCENUMBERDD, puts
            // LRNDDBD and MRNDDBD in plain columns, and sorts on that sequence alone.
            setting.Columns.Add(new ColumnItem(setting, Fields["SEQUENCENUMBERDD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["COMMODITYCODEDD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["DESCRIPTIONDD"], 350) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["INVOICEVALUEDD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["CURRENCYDD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["ADDITIONALAMOUNTDD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["ADDITIONALUNITDD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["LRNDDBD"], 150));
            setting.Columns.Add(new ColumnItem(setting, Fields["MRNDDBD"], 150));

            setting.Summary.Add(new SummaryItem(setting, Fields["INVOICEVALUEDD"]));

            setting.Sort.Add(new SortItem(null, Fields["SEQUENCENUMBERDD"], QuerySortType.Ascending));
            setting.SelectAllRecords = 1;
            setting.Limit = 10;
        }

        internal string GetSettingGuidByShipmentState(bool isRegistered = false)
        {
            // For example, a registered shipment (true) gets the grouped guid. False, which is
            // also the default argument, gets SystemGuid.
            return isRegistered ? GroupedByDeclarationsGuid : SystemGuid;
        }

        protected override void FullItems()
        {
            base.FullItems();
            // Joins DtarDeclaration under the prefix BD, matching its ID to the detail row's
            // DECLARATIONID. The view's caption comes from a resource key.
            Items.Add(new QueryViewTemplate<DtarDeclaration>(this, "BD", Lang.GetString("Deklaracija"), "DtarDeclaration<<bg>>.ID = DtarDetail<<bc>>.DECLARATIONID"));
        }
    }

}
