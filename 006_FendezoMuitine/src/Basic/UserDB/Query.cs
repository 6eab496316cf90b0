using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB
{
    /// <summary>
    /// Prekių klasifikatoriaus užklausa.
    /// </summary>
    public class QueryPrekTemplate<T> : QueryClassificationTemplate<T> where T : OrmEntityRow, new()
    {
        /// <summary>
        /// Inicializuoja naują instancija.
        /// </summary>
        public QueryPrekTemplate()
        {
            // Enables saving of the query settings for this goods classifier query.
            CanSave = true;
        }
        /// <summary>
        /// Suformuoja numatytuosius nustatymus.
        /// </summary>
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            // Instead of selecting all records, the query is limited to the first 50 rows; the
            // limit is set after the base defaults so it overrides them.
            setting.SelectAllRecords = 0;
            setting.Limit = 50;
        }
    }
    /// <summary>
    /// Organizuoja vieta klasifikatoriaus užklausa.
    /// </summary>
    public class QueryOrgaTemplate<T> : QueryClassificationTemplate<T> where T : OrmEntityRow, new()
    {
        /// <summary>
        /// Inicializuoja naują instancija.
        /// </summary>
        public QueryOrgaTemplate()
        {
            CanSave = true;
        }
        /// <summary>
        /// Suformuoja numatytuosius nustatymus.
        /// </summary>
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            // Same default as the goods query: no full selection and a limit of 50 rows, applied
            // after the base defaults.
            setting.SelectAllRecords = 0;
            setting.Limit = 50;
        }
    }
    /// <summary>
    /// Dokumento numerio klasifikatoriaus užklausa.
    /// </summary>
    public class QueryDokNumerTemplate<T> : QueryClassificationTemplate<T> where T : OrmEntityRow, new()
    {
        /// <summary>
        /// Inicializuoja naują instancija.
        /// </summary>
        public QueryDokNumerTemplate()
        {
            CanSave = true;
        }
        /// <summary>
        /// Suformuoja numatytuosius nustatymus.
        /// </summary>
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            // Document number lookups also default to at most 50 rows rather than all records.
            setting.SelectAllRecords = 0;
            setting.Limit = 50;
        }
    }
}
