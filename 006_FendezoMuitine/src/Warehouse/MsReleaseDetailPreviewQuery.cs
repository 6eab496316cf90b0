/*
 * Sets up a grid query over MsReleaseDetail rows with a default layout and a second system layout
 * that lists details with their head references. Initialize sets a field prefix, DefaultItems
 * joins the release head under RH and FullItems joins the storage detail under SD, and fields from
 * those joins appear with the extra suffixes. SetOptions turns two reference fields into links,
 * and DefineSettings registers the second layout beside the default one.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;

using System;

namespace Fendezo.Muitine.Warehouse
{
    public class MsReleaseDetailPreviewQuery : WarehouseViewTemplate<MsReleaseDetail>
    {
        /// <summary>
        /// Returns null, so this view names no warehouse id field to the base template.
        /// </summary>
        protected override string WarehouseIdField { get { return null; } }
        public string DefaultGuid { get { return SystemGuid; } }

        /// <summary>
        /// Identity of the references layout registered in DefineSettings; DefaultGuid exposes the
        /// default layout's identity.
        /// </summary>
        public string ReleaseDetailsWithReferencesSettingGuid { get { return "{23FE9485-13F8-495E-8D10-F93C95D2E611}"; } }

        protected override string SystemFilterGuid { get { return "{F6481913-7CA5-48DE-9ED9-41BAE9ACF138}"; } }
        protected override string SystemGuid { get { return "{7828420C-D304-4235-BD32-308E62E93E5B}"; } }

        public override void Initialize()
        {
            // Set before base.Initialize so the base sees the prefix during initialization; the
            // field keys used below all end in RD.
            UsePrefix = true;
            Prefix = "RD";
            base.Initialize();
        }
        protected override void DefaultSetting(Klevas.Core.Query.QuerySettingCore setting)
        {
            setting.Columns.Add(new ColumnItem(setting, Fields["SEQUENCENUMBERRD"], 60));
            setting.Columns.Add(new ColumnItem(setting, Fields["COMMODITYCODERD"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["DESCRIPTIONRD"], 280) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["REFERENCERDSDSH"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["UNITRD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["AMOUNTRD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["STATISTICALVALUERD"], 110));

            // Amount and statistical value are always totalled; NUMBEROFPLACESRD, BRUTTORD and
            // NETTORD totals are added only when the warehouse module's _Summary flag is true.
            setting.Summary.Add(new SummaryItem(setting, Fields["AMOUNTRD"]));
            setting.Summary.Add(new SummaryItem(setting, Fields["STATISTICALVALUERD"]));
            if (MuitineApplication.Environment.WarehouseModule._Summary.Value)
            {
                setting.Summary.Add(new SummaryItem(setting, Fields["NUMBEROFPLACESRD"]));
                setting.Summary.Add(new SummaryItem(setting, Fields["BRUTTORD"]));
                setting.Summary.Add(new SummaryItem(setting, Fields["NETTORD"]));
            }

            setting.Sort.Add(new SortItem(null, Fields["SEQUENCENUMBERRD"]));
            // These values differ from the references layout, which uses SelectAllRecords 1, a
            // limit of 10 and two sort keys.
            setting.SelectAllRecords = 0;
            setting.Limit = 500;
            setting.AutoSave = false;
        }

        protected override void SetOptions()
        {
            base.SetOptions();

            // Marked as a link whose target value is read from HEADIDRDSD; the head reference
            // below links through HEADID the same way.
            var refNo = Fields["REFERENCERDSDSH"];
            refNo.IsLink = true;
            refNo.LinkFieldName = "HEADIDRDSD";

            var refNoRH = Fields["REFERENCERDRH"];
            refNoRH.IsLink = true;
            refNoRH.LinkFieldName = "HEADID";

            var receiveDate = Fields["CONFIRMDATERDRH"];
            receiveDate.Type = Fendezo.Klevas.Core.Controls.QueryFieldType.Date;
        }

        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // Assigned after base.SetKeyInfo so the base call cannot overwrite this query id.
            QueryId = "ReleaseDetailPreview";
        }

        protected override void DefineSettings()
        {
            base.DefineSettings();
            // Registers the layout under the key ReleaseWithRefs with a localised title, built by
            // ReleaseDetailsWithReferencesSetting.
            Settings.Add(QuerySettingCore.CreateSystem(this, "ReleaseWithRefs", Lang.GetString("ListWithReferencesToReleaseConsignments"), ReleaseDetailsWithReferencesSetting, ReleaseDetailsWithReferencesSettingGuid));
        }

        /// <summary>
        /// Builds the references layout from head declaration date and reference plus detail
        /// quantities, storage area, weights and balance, sorted by declaration date and then by
        /// commodity code.
        /// </summary>
        private void ReleaseDetailsWithReferencesSetting(QuerySettingCore setting)
        {
            setting.Columns.Add(new ColumnItem(setting, Fields["DECLARATIONDATERDRH"], 55));
            setting.Columns.Add(new ColumnItem(setting, Fields["COMMODITYCODERD"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["DESCRIPTIONRD"], 280) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["REFERENCERDRH"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["UNITRD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["AMOUNTRD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["VALUERD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["ADDITIONALUNITRD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["ADDITIONALAMOUNTRD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["NUMBEROFPLACESRD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["STORAGEAREARD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["BRUTTORD"], 60));
            setting.Columns.Add(new ColumnItem(setting, Fields["NETTORD"], 60));
            setting.Columns.Add(new ColumnItem(setting, Fields["BALANCEAFTERRD"], 60));
            setting.Sort.Add(new SortItem(null, Fields["DECLARATIONDATERDRH"]));
            setting.Sort.Add(new SortItem(null, Fields["COMMODITYCODERD"]));
            setting.SelectAllRecords = 1;
            setting.Limit = 10;
            setting.AutoSave = false;
        }

        protected override void DefaultItems()
        {
            base.DefaultItems();
            // Matches the head's ID to the detail's HEADID; the RH fields used by the references
            // layout and by SetOptions come from this join.
            Items.Add(new QueryViewTemplate<MsReleaseHead>(this, "RH", Lang.GetString("IsvezimoVaztarastis"), "MsReleaseHead<<bg>>.ID = MsReleaseDetail<<bc>>.HEADID"));
        }
        protected override void FullItems()
        {
            base.FullItems();
            // The storage detail join, under SD, matches its ID to the detail's STORAGEID and is
            // added only in FullItems, not in DefaultItems.
            Items.Add(new MsStorageDetailPreviewQuery(this, "SD", Lang.GetString("StorageGoods"), "MsStorageDetail<<bg>>.ID = MsReleaseDetail<<bc>>.STORAGEID"));
        }
    }
}
