namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The program's query setting; it is what the settings XML files hold.
    /// </summary>
    public class QuerySetting : QuerySettingCore
    {
        public QuerySetting()
        {
        }

        public QuerySetting(QueryEngineCore engine) : base(engine)
        {
        }

        public QuerySetting(QueryEngineCore engine, string name, string description) : base(engine, name, description)
        {
        }

        public QuerySetting(QueryTemplateCore template, string name, string description, QuerySettingDelegate settingsFunction, bool isSystem)
            : base(template, name, description, settingsFunction, isSystem)
        {
        }

        /// <summary>
        /// Reads the setting again from its file in the engine's settings folder; a missing or
        /// unreadable file leaves it as it is.
        /// </summary>
        public void ReloadSettingFromFile()
        {
            var engine = Engine as Muitine.Core.Query.QueryEngine;
            var loaded = engine?.LoadSettingFromFile(Guid);
            if (loaded == null) return;
            int id = Id;
            FillFrom(loaded);
            Id = id;
        }
    }
}
