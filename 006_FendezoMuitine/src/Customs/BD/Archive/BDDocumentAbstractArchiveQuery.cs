/*
 * Defines the shared archive list query over arch_01 declaration headers: it sets the default
 * columns and sort, adds row colour rules, adjusts field options and registers linked child views.
 * Each override calls its base first and then layers its own changes on top. The warehouse
 * module's active flag gates the two warehouse status columns, the two warehouse colour rules and
 * the storage and release views. When that module is inactive, the warehouse fields are marked
 * Removed instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Cle;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.Bd.Archive
{
    public abstract class BDDocumentAbstractArchiveQuery: QueryArchiveTemplate<arch_01>
    {

        public BDDocumentAbstractArchiveQuery(): base()
        {
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            if (MuitineApplication.Environment.WarehouseModule.IsActive)
            {
                // Indexes 3 and 4 place the warehouse status columns right after the first three
                // base columns, so base.DefaultSetting must run before these inserts.
                setting.Columns.Insert(3, new ColumnItem(setting, Fields["STATEBDMSH"], 80));
                setting.Columns.Insert(4, new ColumnItem(setting, Fields["STATEBDRH"], 80));
            }

            // The REGNUMBD sort is appended after any sort items the base defaults add.
            setting.Sort.Add(new SortItem(setting, Fields["REGNUMBD"], QuerySortType.Ca));


        }

        protected override void DefineFormatters()
        {
            base.DefineFormatters();

            // The base formatters come first, and the warehouse rules are appended after them; the
            // list is empty when the warehouse module is inactive.
            CellFormatter.AddRange(GetWarehouseFormatters());
        }

        private List<FormatExpression> GetWarehouseFormatters()
        {
            var list = new List<FormatExpression>();

            // Returning an empty list rather than null lets AddRange run unconditionally in
            // DefineFormatters.
            if (!MuitineApplication.Environment.WarehouseModule.IsActive) return list;


            // Rows with document type 71 or 74 whose two warehouse status fields are both 0 are
            // drawn in a bold 8pt sans-serif font with the not-confirmed colour.
            var formatter = new FormatExpression(this, Lang.GetString("NesukurtiVaztarasciai"), new CellFormat(new Font(new Font(FontFamily.GenericSansSerif, 8), FontStyle.Bold), null, MsHead.NotConfirmedColor));
            // The begin and end brackets group the 71 and 74 tests into one alternative, so the
            // status conditions that follow apply to both codes and not only to the 74 test.
            formatter.Add(new FilterExpression(null, Fields["D3711BD"], "=", new FilterValue("71")) { HasBeginBracket = true });
            formatter.Add(new FilterExpression(null, Fields["D3711BD"], "=", new FilterValue("74")) { HasEndBracket = true, LogicalOperation = QueryLogicalOperation.Or });
            formatter.Add(new FilterExpression(null, Fields["STATEBDMSH"], "=", new FilterValue("0")));
            formatter.Add(new FilterExpression(null, Fields["STATEBDRH"], "=", new FilterValue("0")));

            list.Add(formatter);

            // The second rule applies the released colour to type 71 or 74 rows whose
            // FULLYRELEASEDBDMSH field matches; it keeps the default font.
            formatter = new FormatExpression(this, Lang.GetString("FullyReleased"), new CellFormat(null, null, MsHead.ReleasedColor));
            formatter.Add(new FilterExpression(null, Fields["D3711BD"], "=", new FilterValue("71")) { HasBeginBracket = true });
            formatter.Add(new FilterExpression(null, Fields["D3711BD"], "=", new FilterValue("74")) { HasEndBracket = true, LogicalOperation = QueryLogicalOperation.Or });
            formatter.Add(new FilterExpression(null, Fields["FULLYRELEASEDBDMSH"], "YES", null));




            list.Add(formatter);

            return list;
        }

        protected override void SetOptions()
        {
            base.SetOptions();

            // D07BD accepts ordering, and BDK_POZBD is hidden by default but stays available.
            Fields["D07BD"].Options = QueryFieldOptions.AcceptOrder;
            Fields["BDK_POZBD"].Options = QueryFieldOptions.DefaultHide;

            if (!MuitineApplication.Environment.WarehouseModule.IsActive)
            {
                // These fields are marked Removed only when the module is inactive, the case in
                // which the default columns and formatters do not use them.
                SetFieldOptions("STATEBDMSH", field => field.Options = QueryFieldOptions.Removed);
                SetFieldOptions("STATEBDRH", field => field.Options = QueryFieldOptions.Removed);

                SetFieldOptions("FULLYRELEASEDBDMSH", field => field.Options = QueryFieldOptions.Removed);
            }
        }

        protected override void FullItems()
        {
            base.FullItems();

            // Each child view is keyed by a two-letter code and joined to the selected arch_01 row
            // through its d07 field.
            Items.Add(new QueryViewTemplate<arch_01summary>(this, "SM", Lang.GetString("Suvestine"),
                "arch_01summary<<bg>>.d07 = arch_01<<bc>>.d07"));

            Items.Add(new Arch_02Query(this, "PR", Lang.GetString("Prekes"),
                "arch_02<<bg>>.d07 = arch_01<<bc>>.d07"));

            // The extra clrnnum check keeps gate records with an empty number from matching
            // archive rows whose nctsrn is also empty.
            Items.Add(new MdasQuery(this, "EM", Lang.GetString("EmVartai"),
                "tradlog1<<bg>>.clrnnum = arch_01<<bc>>.nctsrn AND tradlog1<<bg>>.clrnnum != \"\""));



            if (MuitineApplication.Environment.WarehouseModule.IsActive)
            {
                // Storage and release waybill views are linked only when the warehouse module is
                // active, matching the warehouse columns above.
                Items.Add(new MsStorageHeadQuery(this, "IV", Lang.GetString("IvezimoVaztarastis"),
               "arch_01<<bc>>.d07 = MsStorageHead<<bg>>.declarationid"));

                Items.Add(new MsReleaseHeadQuery(this, "IS", Lang.GetString("IsvezimoVaztarastis"),
                    "arch_01<<bc>>.d07 = MsReleaseHead<<bg>>.declarationid"));
            }
        }

        public override Type GetOrmType()
        {
            return typeof(arch_01);
        }

        /// <summary>
        /// This calls base.DefaultSetting directly, so favourites views get the base defaults plus
        /// an ISFAVORITE = 1 filter, but not this class's warehouse columns or REGNUMBD sort.
        /// </summary>
        protected void FavoritesFilterSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            setting.Filters.Add(new FilterExpression(setting, this.Fields["ISFAVORITE"], "=", new FilterValue(1)));
        }

    }
}
