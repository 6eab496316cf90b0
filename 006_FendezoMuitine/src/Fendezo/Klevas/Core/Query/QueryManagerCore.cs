/*
 * Nearly every member is abstract, so a derived manager supplies the engines, settings,
 * serializers, exporters and report objects. That manager also publishes itself through
 * InstanceCore, which Instance simply returns. The only logic that runs here is RegisterTemplate.
 * It records each template class once, under the key the derived GetTemplateKey computes, in a
 * list shared by all callers.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Klevas.Core.Reports.QueryReport;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Makes the query engines, settings and report objects of the program; one instance a
    /// process, made by the program's manager's Initialize.
    /// </summary>
    public abstract class QueryManagerCore
    {
        protected QueryManagerCore(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
        }

        /// <summary>
        /// The setter is protected, so only a derived manager can publish itself; until one does,
        /// both InstanceCore and Instance are null.
        /// </summary>
        public static QueryManagerCore InstanceCore { get; protected set; }

        public static QueryManagerCore Instance => InstanceCore;

        public ApplicationEnvironmentCore Environment { get; }

        /// <summary>
        /// The queries whose engines were made through the manager, one per template key.
        /// </summary>
        public List<QueryClassDescriptor> ReportTemplatesDescriptor { get; } = new List<QueryClassDescriptor>();

        public void RegisterTemplate(QueryTemplateCore template)
        {
            // A null template, or one with no ORM type, is skipped silently: the null-conditional
            // turns a null template into null here.
            if (template?.GetOrmType() == null) return;
            string key = GetTemplateKey(template);
            // The lock on the list itself makes the duplicate check and the add one step under
            // concurrent calls; other code that reads or changes the list has to lock the same
            // object.
            lock (ReportTemplatesDescriptor)
            {
                // Keys are compared with ==, which is ordinal and case-sensitive, and the first
                // template registered under a key wins. For example, two templates whose key is
                // "A" leave one descriptor naming the first one's class.
                if (ReportTemplatesDescriptor.Any(item => item.Key == key)) return;
                // Only the key and the runtime class's full name are kept, not the template object
                // itself.
                ReportTemplatesDescriptor.Add(new QueryClassDescriptor(key, template.GetType().FullName));
            }
        }

        protected abstract string GetTemplateKey(QueryTemplateCore template);

        public abstract IQueryXmlSerializer GetXmlSerializer(IEnumerable<QuerySettingCore> settings = null);

        public abstract QuerySettingCore CreateQuerySetting(QueryEngineCore engine);

        public abstract QuerySettingCore CreateQuerySetting(QueryTemplateCore template, string name, string description,
            QuerySettingDelegate settingsFunction, bool isSystem);

        public abstract QuerySettingCore GetDefaultSetting(QueryEngineCore engine);

        public abstract QueryEngineCore GetQueryEngine(ApplicationEnvironmentCore environment, QueryTemplateCore template,
            bool isCachedTemplate = false, bool useManager = true);

        public abstract string GenerateLikeSentence(string value, bool beginMode = false);

        public abstract Type GetQueryType(string queryName);

        public abstract ITemplatesExporter GetTemplatesExporter();

        public abstract ReportTemplateInfoCore GetReportTemplateInfo(IEntityEngine source);

        public abstract ReportTemplateItemListCore GetDocumentTemplateItemList();

        public abstract QueryIndexMap GetQueryIndexMap();

        public abstract RootReportTemplate GetRootReportTemplate();

        public abstract string GetPdfEngineName();

        public abstract QueryReportEngineCore GetQueryReportEngine(ApplicationEnvironmentCore environment);

        public abstract QuerySettingUiModelControllerCore GetQueryController(Controls.Factory factory, IOrmDataRow dataEngine);
    }
}
