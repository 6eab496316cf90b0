/*
 * Extends the core query engine to keep query settings as XML files in a per-query directory. It
 * also remembers the last chosen setting's id in a ".current" file in that directory. Initialize
 * and PrepareExecute set the template's database path from the environment before the base logic
 * runs. On databases with MS-style limits, PrepareResultCollection trims the fetched rows in
 * memory to the requested page. ReplaceSqlWithParameters inlines parameter values into the SQL
 * text as literals.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas;
using Fendezo.Muitine.Basic;
using Fendezo.Muitine.Core.Application;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Fendezo.Muitine.Customs;
using System.Text.RegularExpressions;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.iMDASclassification;

namespace Fendezo.Muitine.Core.Query
{
    public class QueryEngine : QueryEngineCore
    {
        public QueryEngine(ApplicationEnvironmentCore environment)
            : base(environment)
        {

        }

        public QueryEngine(ApplicationEnvironmentCore environment, QueryTemplateCore template, bool isCachedTemplate = false, bool useManager = true)
            : base(environment, template, isCachedTemplate, useManager)
        {

        }

        // -----------------------------------------------------------------
        protected override void PrepareExecute()
        {
            base.PrepareExecute();

            SetDatabasePath();

            // Subqueries always fetch all records, ignoring paging.
            if (QueryTemplateCore.ExecuteType == QueryExecuteType.Subquery)
            {
                LetSelectAllRecords = true;
                SelectAllRecords = 1;
            }
        }

        // -----------------------------------------------------------------
        protected override void UpdateCurrentSetting()
        {
            base.UpdateCurrentSetting();
            // Nothing is remembered when there is no original setting or when it is the default,
            // so an existing ".current" file is left as it was.
            if (OriginalCurrentSetting == null)
                return;

            if (OriginalCurrentSetting.IsDefault)
                return;

            string saveGuid;

            // System settings are remembered by SystemGuid and user settings by Guid; both kinds
            // are matched on load.
            if (OriginalCurrentSetting.IsSystem)
                saveGuid = OriginalCurrentSetting.SystemGuid;
            else
                saveGuid = OriginalCurrentSetting.Guid;

            // The settings directory is created first so the write cannot fail on a missing
            // folder.
            Environment.CheckDirectory(Path.GetDirectoryName(CurrentSettingFile));
            File.WriteAllText(CurrentSettingFile, saveGuid);
        }

        // -----------------------------------------------------------------
        public override void PrepareCurrentSettingFromDatabase()
        {
            base.PrepareCurrentSettingFromDatabase();

            // With no settings loaded there is nothing to choose, and the current setting is left
            // as the base set it.
            if (Settings.Count == 0)
                return;

            string loadFromId = "";

            if (File.Exists(CurrentSettingFile))
            {
                loadFromId = File.ReadAllText(CurrentSettingFile);
            }

            if (string.IsNullOrEmpty(loadFromId))
            {
                // With no remembered id, the default setting is used when it is not new; otherwise
                // the first loaded setting is used.
                if (!DefaultSetting.IsNew || DefaultSetting.Guid == loadFromId)
                    SetCurrentSetting(DefaultSetting);
                else
                    SetCurrentSetting(Settings[0]);

                return;
            }

            // The stored id is compared against both SystemGuid and Guid, matching how
            // UpdateCurrentSetting writes it.
            var setting = Settings.FirstOrDefault(item => item.SystemGuid == loadFromId || item.Guid == loadFromId);
            if (setting == null)
            {
                // The remembered setting is not one of this query's (it no longer exists, or it is
                // another archive's of the same table, which share the file): chosen as with none.
                PrepareDefaultSetting();
                SetCurrentSetting(!DefaultSetting.IsNew ? DefaultSetting : Settings[0]);
            }
            else
            {
                SetCurrentSetting(setting);
            }
        }

        // -----------------------------------------------------------------
        public override QuerySqlGeneratorCore GetSqlGenerator()
        {
            // SQL info is refreshed before each generator is created from this engine.
            RefreshSqlInfo();
            return new QuerySqlGenerator(this);
        }

        // -----------------------------------------------------------------
        protected override TemplateField GetFieldForSelect(TemplateField field)
        {
            return field;
        }
        
        public override void Initialize(string user, bool loadSettingsBySecurityId)
        {
            // The database path is set before base initialization, because initialization may
            // already use the template.
            SetDatabasePath();
            base.Initialize(user, loadSettingsBySecurityId);
        }

        // -----------------------------------------------------------------
        private void SetDatabasePath()
        {
            var env = Environment as MuitineEnvironment;
            var templ = QueryTemplateCore as QueryTemplate;

            templ.SetDatabasePath(env);
        }

        // -----------------------------------------------------------------
        protected override void PrepareResultCollection(DataRowCollection resultRows)
        {
            base.PrepareResultCollection(resultRows);

            if (Environment.Database.IsMsStyleLimit)
            {
                // A positive custom limit on the result overrides the engine's Limit.
                int limitToUse = Limit;
                if (Result != null && Result.CustomLimit > 0)
                    limitToUse = Result.CustomLimit;


                // In select-all mode, the rows are kept untouched.
                if (LetSelectAllRecords && SelectAllRecords == 1)
                    return;

                // Skips the first LimitFirstRecord rows; int.MaxValue disables both trims. Rows
                // are collected first and removed afterwards, since removing while indexing would
                // shift positions. Example: 55 rows with LimitFirstRecord 20 leave 35 rows; a
                // limit of 25 then drops the rows from index 25, leaving 25.
                if (LimitFirstRecord > 0 && (LimitFirstRecord != int.MaxValue))
                {
                    List<DataRow> toRemove = new List<DataRow>();
                    for (int i = 0; i < LimitFirstRecord; i++)
                    {
                        if (i < resultRows.Count)
                            toRemove.Add(resultRows[i]);
                    }

                    foreach (var item in toRemove)
                        resultRows.Remove(item);
                }

                if (limitToUse > 0 && (LimitFirstRecord != int.MaxValue))
                {
                    if (resultRows.Count > limitToUse)
                    {
                        List<DataRow> toRemove = new List<DataRow>();
                        for (int i = limitToUse; i < resultRows.Count; i++)
                        {
                            if (i < resultRows.Count)
                                toRemove.Add(resultRows[i]);
                        }

                        foreach (var item in toRemove)
                            resultRows.Remove(item);
                    }
                }
            }
        }


        // -----------------------------------------------------------------
        public string DataPath
        {
            // Per-query settings folder: QuerySettingsDirectory combined with QueryId.
            get { return Path.Combine((Environment as MuitineEnvironment).QuerySettingsDirectory, QueryId); }
        }

        // -----------------------------------------------------------------
        public string CurrentSettingFile
        {
            get { return Path.Combine(DataPath, ".current"); }
        }

        public string DefaultSettingTitle { get; set; }

        // -----------------------------------------------------------------
        public override void LoadSettingsCollection(QuerySettingsCollection destination, bool bySecurityId)
        {
            List<QuerySetting> readed = new List<QuerySetting>();

            // A missing folder means no settings are loaded and the destination collection is
            // unchanged.
            if (!Directory.Exists(DataPath))
                return;

            string[] files = Directory.GetFiles(DataPath, "*.xml");

            foreach (var item in files)
            {
                try
                {
                    QuerySetting setting = new QuerySetting(this);
                    string text = File.ReadAllText(item);

                    StringReader reader = new StringReader(text);

                    IQueryXmlSerializer serializer =  QueryManagerCore.Instance.GetXmlSerializer(null);
                    IQueryXmlSerializer strSerializer = serializer.DeserializeToNewInstance(reader);

                    // Only the first setting in each file is used.
                    var ss = (QuerySetting)strSerializer.SettingsList.FirstOrDefault();
                    
                    // A file with no setting is skipped and the remaining files are still read.
                    if (ss == null)
                        continue;
                    ss.Engine = this;

                    setting.FillFrom(ss);

                    readed.Add(setting);
                }
                catch
                {
                    // A file that fails to read or deserialize is deleted, and errors during that
                    // delete are ignored.
                    try
                    {
                        File.Delete(item);
                    }
                    catch
                    {

                    }
                }
            }

            
            // Settings are merged only after every file has been read.
            foreach (var item in readed)
            {
                AddSettingFromReadedSetting(destination, item);
            }
        }

        // -----------------------------------------------------------------
        public QuerySetting LoadSettingFromFile(string guid)
        {
            QuerySetting setting = new QuerySetting(this);

            try
            {
                string pth = Path.Combine(DataPath, guid + ".xml");
                string xmlText = File.ReadAllText(pth);
                
                StringReader reader = new StringReader(xmlText);
                IQueryXmlSerializer serializer = QueryManagerCore.Instance.GetXmlSerializer(null);
                IQueryXmlSerializer strSerializer = serializer.DeserializeToNewInstance(reader);

                var ss = (QuerySetting)strSerializer.SettingsList.FirstOrDefault();

                // A file with no setting, or any failure (missing file, bad XML), makes this
                // return null; failures are also logged.
                if (ss == null)
                    return null;
                ss.Engine = this;

                setting.FillFrom(ss);
            }
            catch (Exception ex)
            {
                setting = null;
                AppLog.LogException(ex);
            }
            return setting;
        }


        // -----------------------------------------------------------------
        public void RemoveAllEmptySettings()
        {
            // Only the XML files of settings whose Description is exactly "Nėra" are deleted; the
            // settings themselves stay in Settings, and delete errors are ignored.
            foreach (var it in Settings.Where(it => it.Description == "Nėra"))
            {
                string path = Path.Combine(DataPath, it.Guid + ".xml");

                try
                {
                    File.Delete(path);
                }
                catch
                {

                }
            }
        }
        // -----------------------------------------------------------------
        private void AddSettingFromReadedSetting(QuerySettingsCollection collection, QuerySetting readedSetting)
        {
            // An existing entry is found by Guid for user settings and by SystemGuid for system
            // settings.
            QuerySettingCore existingSetting = null;

            if (!readedSetting.IsSystem)
            {
                existingSetting = collection.FirstOrDefault(current => (current.Guid == readedSetting.Guid));
            }
            else
            {
                existingSetting = collection.FirstOrDefault(current => (current.SystemGuid == readedSetting.SystemGuid));
            }

            if (existingSetting != null)
            {
                // A match is overwritten from the file, including its Id.
                existingSetting.FillFrom(readedSetting);
                existingSetting.Id = readedSetting.Id;
            }
            else
            {
                // An unmatched setting is added only if it is not a system setting and neither its
                // system key nor its key is already present, so an unmatched system setting from a
                // file is dropped.
                if (!collection.Contains(readedSetting.GetSystemKey()) && !collection.Contains(readedSetting.Key) 
                    && !readedSetting.IsSystem
                    )
                    collection.Add(readedSetting);
            }

            // The default setting is renewed after every merged setting, not just once at the end.
            RenewDefaultSetting();
        }

        //-----------------------------------------------------------------
        protected override string ReplaceSqlWithParameters(string sql, DbParametersList parameters)
        {
            string toReturn = sql;
            if (parameters == null)
                return toReturn;

            foreach (DbParameter parameter in parameters)
            {
                // Each "?" in the parameter name is escaped because the name is used as a regex
                // pattern; this also changes the parameter object's own name.
                parameter.ParameterName = parameter.ParameterName.Replace("?", @"\?");
                // The (?!\w) look-ahead stops a name from matching inside a longer one; for
                // example, "@id" does not replace the start of "@id2".
                Regex regex = new Regex(parameter.ParameterName + @"(?!\w)", RegexOptions.Multiline | RegexOptions.IgnoreCase);

                // Parameters with a null value are left as placeholders in the returned SQL.
                if (parameter.Value != null)
                {
                    // The database renders the value as a literal in its own SQL syntax.
                    var replaceWith = Environment.Database.GenerateValueString(parameter.Value);                   
                    toReturn = regex.Replace(toReturn, replaceWith);
                }
            }

            return toReturn;
        }

        // -----------------------------------------------------------------
    }
}
