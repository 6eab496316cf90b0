/*
 * Supplies the concrete query-layer objects by overriding the factory methods of QueryManagerCore,
 * so callers get QuerySetting, QueryXmlSerializer, report template objects and a Muitine
 * QueryEngine from the instance that Initialize places in InstanceCore. Most methods build a new
 * object on each call and keep no state of their own. Database-specific text, such as LIKE
 * clauses, comes from the environment's database.
 */
using System.Collections.Generic;
using System.Linq;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Reports;
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Klevas.Core.Reports.QueryReport;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Reports;
using Type = System.Type;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Administra los motores de consultas.
    /// </summary>
    public class QueryManager : QueryManagerCore
    {
        protected QueryManager(ApplicationEnvironmentCore environment)
            : base(environment)
        {

        }

        public static new void Initialize(ApplicationEnvironmentCore environment)
        {
            // Clearing InstanceCore first means the null check below always passes, so each call
            // replaces any earlier instance with one bound to the given environment.
            InstanceCore = null;

            if (InstanceCore == null) InstanceCore = new QueryManager(environment);
        }

        public override IQueryXmlSerializer GetXmlSerializer(IEnumerable<QuerySettingCore> settings = null)
        {
            // With no settings the serializer starts empty. Otherwise each setting is cast to
            // QuerySetting, and ToList throws InvalidCastException if any item is another
            // QuerySettingCore subtype.
            if (settings == null) return new QueryXmlSerializer();
            return new QueryXmlSerializer(settings.Cast<QuerySetting>().ToList());
        }

        public override QuerySettingCore CreateQuerySetting(QueryEngineCore engine)
        {
            // A setting created from an engine alone starts with IgnoreSettingChange set to true.
            return new QuerySetting(engine)
            {
                IgnoreSettingChange = true
            };
        }

        protected override string GetTemplateKey(QueryTemplateCore template)
        {
            // Templates are keyed by the full name of their ORM type, so two templates over the
            // same ORM type share one key.
            return template.GetOrmType().FullName;
        }

        public override QuerySettingCore CreateQuerySetting(QueryTemplateCore template, string name,
            string description, QuerySettingDelegate settingsFunction, bool isSystem)
        {
            return new QuerySetting(template, name, description, settingsFunction, isSystem);
        }

        public override ITemplatesExporter GetTemplatesExporter()
        {
            // No templates exporter exists at this level, and callers receive null.
            return null;
        }

        public override ReportTemplateInfoCore GetReportTemplateInfo(IEntityEngine source)
        {
            return new ReportTemplateInfo(source);
        }

        public override ReportTemplateItemListCore GetDocumentTemplateItemList()
        {
            return new ReportTemplateItemList();
        }

        public override QuerySettingCore GetDefaultSetting(QueryEngineCore engine)
        {
            // The first setting flagged IsDefault is used. A match that is not a QuerySetting
            // becomes null through "as" and falls through to the fallback below.
            var setting = engine.Settings.FirstOrDefault(item => item.IsDefault) as QuerySetting;

            if (setting == null)
            {
                // The fallback is built on every call and is not added to engine.Settings. It
                // belongs to the current user and is marked both default and deleted.
                setting = new QuerySetting(engine, Lang.GetString("NERA"), Lang.GetString("NERA"))
                {
                    User = FendezoApplication.EnvironmentCore.UserName,
                    IsDefault = true,
                    IsDeleted = true
                };
            }
            
            return setting;
        }

        /// <summary>
        /// Obtiene el motor de consultas
        /// </summary>
        /// <returns></returns>
        public override QueryEngineCore GetQueryEngine(ApplicationEnvironmentCore environment, QueryTemplateCore template, bool isCachedTemplate = false, bool useManager = true)
        {
            var qe = new Muitine.Core.Query.QueryEngine(environment, template, isCachedTemplate, useManager);
            // Every engine returned by this manager has fast ORM reference loading switched on.
            qe.UseFastReferencesLoadForOrm = true;
            return qe;
        }

        public override QueryIndexMap GetQueryIndexMap()
        {
            // No index map is provided, and callers receive null.
            return null;
        }

        public override string GenerateLikeSentence(string value, bool beginMode = false)
        {
            // The caller's beginMode is forwarded, while the third argument is always false.
            return Environment.Database.GenerateLikeSentence(value, beginMode, false);
        }

        public override RootReportTemplate GetRootReportTemplate()
        {
            return new DataRootReportTemplate();
        }

        public override System.Type GetQueryType(string queryName)
        {
            // The descriptor Key must equal the query name exactly (ordinal ==). Its ClassName is
            // then resolved to a Type, and an unknown name yields null.
            var reportInfo =
                ReportTemplatesDescriptor.FirstOrDefault(item => item.Key == queryName);

            if (reportInfo != null)
                return Utilities.Utilities.GetTypeFromName(reportInfo.ClassName);

            return null;
        }

        public override string GetPdfEngineName()
        {
            // Always reports the same fixed PDF engine name.
            return "MSOFFICE";
        }

        public override QueryReportEngineCore GetQueryReportEngine(ApplicationEnvironmentCore environment)
        {
            return new QueryReportEngine(environment);
        }

        public override QuerySettingUiModelControllerCore GetQueryController(Controls.Factory factory, IOrmDataRow dataEngine)
        {
            // Returns the base controller type directly, with no subclass.
            return new QuerySettingUiModelControllerCore(factory, dataEngine);
        }
    }
}
