/*
 * Query template for viewing classification lists. It does not save. Every field is marked
 * no-update, and fields that are neither key nor auto-increment are also marked no-insert. In the
 * default setting the PAVAD column is full width, and Big queries are made to select all records.
 * ReadedExpression is the database's form of a true boolean.
 */
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Query;
using System.Linq;

namespace Fendezo.Muitine.Basic.Classification
{
    /* Klasifikatorių farmoms rodyti naudojamas šablonas */
    public class QueryClassificationTemplate<T> : QueryViewTemplate<T> where T : OrmEntityRow, new()
    {
        /// <summary>
        /// Quick search does not come from saved settings for these templates.
        /// </summary>
        public override bool IsQuickSearchBySetting => false;

        public QueryClassificationTemplate() : base()
        {
            CanSave = false;
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            var pav = setting.Columns.FirstOrDefault(item => item.Key == "PAVAD");
            if (pav != null) pav.IsFullWidthColumn = true;
            // For Big queries, allows selecting all records on the engine if it is off, then asks
            // for all records.
            if (ExecuteType == QueryExecuteType.Big)
            {
                if (setting.Engine != null && !setting.Engine.LetSelectAllRecords)
                    setting.Engine.LetSelectAllRecords = true;
                setting.SelectAllRecords = 1;

            }
        }

        protected override void SetOptions()
        {
            base.SetOptions();
            foreach (var item in Fields)
            {
                // Key and auto-increment fields stay insertable. Every field, keys included,
                // becomes non-updatable.
                if (!item.Options.HasFlag(QueryFieldOptions.IsKey) &&
                    !item.Options.HasFlag(QueryFieldOptions.IsAutoIncrement))
                    item.Options |= QueryFieldOptions.IsNoInsert;
                item.Options |= QueryFieldOptions.IsNoUpdate;
            }
        }

        public override string ReadedExpression => EnvironmentCore.Database.AdjustBooleanExpression(true);
    }


}
