/*
 * Keeps two catalogs for the report system: report template types, indexed by type and by
 * upper-cased name, and the query reports found as XML files in the user and system report
 * directories. The constructor builds the template indexes once from the query manager's
 * descriptors. The report list is built lazily on the first read of ReportsList, and it is rebuilt
 * whenever InitializeReportsList runs, as QueryReportEngine.Save does after writing a file. Listed
 * reports are read without their template contents, so LoadReport and GetReportTemplates read the
 * file again in full when a report is actually needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Reports;
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{

    /// <summary>
    /// Ответственность класса:
    /// - Отдаёт отчеты
    /// - Хранит отчеты
    /// - Список Реест дннных для которых можно получить отчёт
    /// </summary>
    public class MuitineReportSystemManager : ReportSystemManager
    {
        /// <summary>
        /// Filled by InitializeTemplates, which must run before the two lookup dictionaries are
        /// built from it.
        /// </summary>
        private List<ReportTemplateDescriptor> templateDescriptors;
        private Dictionary<Type, ReportTemplateDescriptor> templatesByType;
        private Dictionary<string, ReportTemplateDescriptor> templatesByName;

        /// <summary>
        /// Stays null until the first read of ReportsList; keyed by ReportId.
        /// </summary>
        private Dictionary<string, QueryReportEngine> reportsList = null;

        public MuitineReportSystemManager()
        {
            InitializeTemplates();

            templatesByType = new Dictionary<Type, ReportTemplateDescriptor>();
            templatesByName = new Dictionary<string, ReportTemplateDescriptor>();

            // Dictionary.Add throws on a repeated key, so the constructor fails on two descriptors
            // with the same data type or on keys that differ only in letter case.
            foreach (var item in templateDescriptors)
            {
                templatesByType.Add(item.DataType, item);
                // Keys are upper-cased here and in GetReportTemplateTypeByKey, so lookup by name
                // ignores case.
                templatesByName.Add(item.Key.ToUpper(), item);
            }
        }

        private void AddTemplate(string key, Type dataType, Func<OrmEntityRowCore, ReportTemplate, ReportTemplate> getter)
        {
            var descriptor = new ReportTemplateDescriptor(key, dataType, getter);
            templateDescriptors.Add(descriptor);
        }

        private void InitializeTemplates()
        {
            templateDescriptors = new List<ReportTemplateDescriptor>();

            var reportTemplates = QueryManagerCore.Instance.ReportTemplatesDescriptor;
            RootReportTemplate rootTemplate = new DataRootReportTemplate();

            foreach (QueryClassDescriptor item in reportTemplates)
            {
                var templateType = Utilities.GetTypeFromName(item.Key);

                // The registered key is the resolved type's FullName, so
                // GetReportTemplateTypeByKey expects a full type name.
                var key = templateType.FullName;

                // A single root template instance supplies the getter for every template type.
                var getter = rootTemplate.GetReportTemplateGetter(templateType);

                AddTemplate(key, templateType, getter);
            }
        }

        public Dictionary<string, QueryReportEngine> ReportsList
        {
            get
            {
                if (reportsList == null)
                    InitializeReportsList();
                return reportsList;
            }
        }

        public void InitializeReportsList()
        {
            if (reportsList == null)
                reportsList = new Dictionary<string, QueryReportEngine>();
            // Clearing turns a repeated call into a full rescan rather than an append, so reports
            // whose files were removed drop out of the list.
            reportsList.Clear();

            //Получить список файлов отчетов в каталоге пользователя
            if (Directory.Exists(UserReportsDirectory))
            {
                string[] files = Directory.GetFiles(UserReportsDirectory, "*.xml");
                // The user directory is scanned first, and AddFilesToReportsList keeps the first
                // report seen for each ReportId, so a user report hides a system report with the
                // same id.
                AddFilesToReportsList(files);
            }

            //Получить список файлов отчетов в системном каталоге
            if (Directory.Exists(SystemReportsDirectory))
            {
                string[] files = Directory.GetFiles(SystemReportsDirectory, "*.xml");
                AddFilesToReportsList(files);
            }
        }

        private void AddFilesToReportsList(string[] filesList)
        {
            foreach (string fileName in filesList)
            {
                // A file that fails to open or deserialize is skipped and simply doesn't appear in
                // the list.
                try
                {
                    // Passing false leaves TemplateData empty, so the list holds copies without
                    // template contents.
                    var report = QueryReportEngine.FromXml(fileName, false);
                    if (!reportsList.ContainsKey(report.ReportId))
                        reportsList.Add(report.ReportId, report);
                }
                catch
                {

                }
            }
        }

        public string SystemReportsDirectory
        {
            get
            {
                // EnvironmentCore must be a MuitineEnvironment; otherwise the cast yields null and
                // reading IsTestMode throws. In test mode the directory comes from the test data
                // tree.
                var environment = EnvironmentCore as MuitineEnvironment;
                if (environment.IsTestMode)
                    return environment.TestDataTree.SystemReportsDirectory;
                else
                    return environment.SystemReportsDirectory;
            }
        }

        public string UserReportsDirectory
        {
            get
            {
                var environment = EnvironmentCore as MuitineEnvironment;
                if (environment.IsTestMode)
                    return environment.TestDataTree.UserReportsDirectory;
                else
                    return environment.UserReportsDirectory;
            }
        }

        #region IReportSystemManager Members

        public QueryReportEngine LoadReport(string reportId)
        {
            // An unknown id returns null rather than throwing. A known id is re-read in full from
            // its file, giving a fresh instance on each call.
            if (ReportsList.ContainsKey(reportId))
            {
                var fileName = ReportsList[reportId].FileName;
                var report = QueryReportEngine.FromXml(fileName);
                return report;
            }
            return null;
        }

        public List<OrmEntityRowCore> GetReportsList()
        {
            // Builds a new list on each call, with each listed engine cast to OrmEntityRowCore.
            return ReportsList.Values.Cast<OrmEntityRowCore>().ToList();
        }

        /// <summary>
        /// Возвращает функцию, формирующую отчет по данному объекту.
        /// </summary>
        /// <param name="type"></param>
        public override Func<OrmEntityRowCore, ReportTemplate, ReportTemplate> GetReportTemplateGetter(Type type)
        {
            ReportTemplateDescriptor descriptor = null;
            // A type with no registered template leaves descriptor null, and the method returns
            // null.
            templatesByType.TryGetValue(type, out descriptor);
            if (descriptor != null)
                return descriptor.Getter;
            return null;
        }

        public ApplicationEnvironmentCore EnvironmentCore
        {
            get { return FendezoApplication.EnvironmentCore; }
        }

        /// <summary>
        /// Возвращает системный тип новых отчетов
        /// </summary>
        /// <param name="key"></param>
        public override Type GetReportTemplateTypeByKey(string key)
        {
            if (key == null)
                return null;
            // Example: "Fendezo.Abc.Report" becomes "FENDEZO.ABC.REPORT", which matches the
            // upper-cased FullName stored by the constructor.
            key = key.ToUpper();
            ReportTemplateDescriptor descriptor = null;
            templatesByName.TryGetValue(key, out descriptor);
            if (descriptor != null)
                return descriptor.DataType;
            return null;
        }

        public IEnumerable<ReportTemplateItem> GetReportTemplates(ReportTemplateInfoCore templateInfo)
        {
            var templatesList = new List<ReportTemplateItem>();
            // A report matches when its TemplateType, the QueryName of its first query data item,
            // equals templateInfo.Identity, and matches are sorted by Title. Each match is read
            // again in full, because the list entries were loaded without template contents.
            var selectedReports = ReportsList.Values.Where(item => item.TemplateType == templateInfo.Identity).OrderBy(item => item.Title);
            foreach (var fileInfo in selectedReports)
            {
                QueryReportEngine report = QueryReportEngine.FromXml(fileInfo.FileName);
                var reportTemplate = new ReportTemplateItem(report, templateInfo);
                templatesList.Add(reportTemplate);
            }

            return templatesList;
        }

        #endregion

    }

}
