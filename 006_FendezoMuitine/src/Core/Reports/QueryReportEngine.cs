/*
 * Represents a query report stored as an XML file, extended with its file location, system or user
 * placement and the members that let it show as a leaf node in a tree. The static Load and FromXml
 * methods read a report back. FromXml can skip template contents through a static flag that the
 * TemplateData setter checks during deserialization. Save writes the file into the user or system
 * report directory, chosen by IsSystem, and then makes the report system manager rescan both
 * directories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports.QueryReport;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Reports.QueryReport;

namespace Fendezo.Muitine.Core.Reports
{

    public class QueryReportEngine : QueryReportEngineCore, IDocumentHead, IIdentityHolder, ITreeNode
    {

        /// <summary>
        /// Read only by the TemplateData setter. FromXml sets it for one deserialization and
        /// restores the previous value in a finally block.
        /// </summary>
        private static bool loadFileContents = true;

        private TreeNodesCollection treeNodes = new TreeNodesCollection(null);

        public QueryReportEngine()
        {
        }

        /// <summary>
        /// Empty when the report has no query data; otherwise the QueryName of the first item,
        /// which GetReportTemplates compares with a template identity.
        /// </summary>
        [XmlIgnore()]
        public string TemplateType => QueryData.Count > 0 ? QueryData[0].QueryName : "";

        /// <summary>
        /// XmlIgnore on Title and Caption keeps the base Name from being written again under these
        /// aliases.
        /// </summary>
        [XmlIgnore()]
        public string Title
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// Имя файла отчета
        /// </summary>
        [XmlIgnore()]
        public string FileName { get; set; }

        public override string TemplateData
        {
            get { return base.TemplateData; }
            set
            {
                // When the flag is false, whatever the XML holds is replaced by an empty string,
                // so the deserialized report carries no template contents.
                if (loadFileContents)
                    base.TemplateData = value;
                else
                    base.TemplateData = "";
            }
        }

        private MuitineReportSystemManager Manager
        {
            get { return EnvironmentCore.ReportSystemManager as MuitineReportSystemManager; }
        }

        public QueryReportEngine(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        /// <summary>
        /// Загрузить отчет
        /// </summary>
        /// <param name="reportId">Ключ/Имя отчета</param>
        public static QueryReportEngine Load(string reportId)
        {
            var manager = FendezoApplication.EnvironmentCore.ReportSystemManager as MuitineReportSystemManager;

            // Example: "Sales" and "Sales.txt" both become "Sales.xml". The user directory is
            // checked before the system directory, and a file found in neither raises an
            // IOException.
            var reportName = Path.ChangeExtension(reportId, "xml");
            if (File.Exists(Path.Combine(manager.UserReportsDirectory, reportName)))
            {
                reportName = Path.Combine(manager.UserReportsDirectory, reportName);
            }
            else if (File.Exists(Path.Combine(manager.SystemReportsDirectory, reportName)))
            {
                reportName = Path.Combine(manager.SystemReportsDirectory, reportName);
            }
            else
            {
                throw new IOException(Lang.GetString("ERR_FAILASNEEGZISTUOJASOURCEFILE"));
            }

            return QueryReportEngine.FromXml(reportName);
        }

        public static QueryReportEngine FromXml(string fileName, bool loadTemplateFile = true)
        {
            QueryReportEngine report = null;
            using (TextReader reader = new StreamReader(fileName))
            {
                var curLoadValue = loadFileContents;
                try
                {
                    loadFileContents = loadTemplateFile;
                    report = (QueryReportEngine)QueryReportEngine.Deserialize(reader);
                    // FileName isn't serialized, so it is set from the path just read; LoadReport
                    // and GetReportTemplates reopen the report through it.
                    report.FileName = fileName;
                }
                finally
                {
                    loadFileContents = curLoadValue;
                }
            }
            return report;
        }

        public static QueryReportEngineCore Deserialize(TextReader reader)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(QueryReportEngine));
            QueryReportEngine report = (QueryReportEngine)serializer.Deserialize(reader);
            // A new XmlSerializer is built on each call, and InitializeDeserializedData runs on
            // the result before it is returned.
            report.InitializeDeserializedData();
            return report;
        }

        public override void Save()
        {
            ValidateDatabase();

            // The file name comes from ReportId, so saving a report reuses the file of any report
            // with the same id in the same directory. IsSystem has no XmlIgnore, so it is stored
            // in the file.
            var xmlFileName = Path.ChangeExtension(ReportId, "xml");
            if (IsSystem)
                xmlFileName = Path.Combine(Manager.SystemReportsDirectory, xmlFileName);
            else
                xmlFileName = Path.Combine(Manager.UserReportsDirectory, xmlFileName);

            EnvironmentCore.CheckDirectory(Path.GetDirectoryName(xmlFileName));

            // Any existing file is deleted before the new one is written.
            if (File.Exists(xmlFileName))
                File.Delete(xmlFileName);

            using (TextWriter writer = new StreamWriter(xmlFileName))
            {
                this.Serialize(writer);
            }

            MuitineReportSystemManager reportManager = this.EnvironmentCore.ReportSystemManager as MuitineReportSystemManager;
            // Rescans both directories so that ReportsList and LoadReport see the saved file.
            reportManager.InitializeReportsList();
        }

        protected override void UpdateParameters()
        {
            base.UpdateParameters();

            // Records the folder of the output file after the base parameters are updated.
            LastDirectoryName = Path.GetDirectoryName(OutputFileName);
        }

        public bool IsSystem { get; set; }

        /// <summary>
        /// The collection is always empty and HasChildNodes is false, so the report is a leaf node.
        /// </summary>
        public TreeNodesCollection GetChildNodes()
        {
            return treeNodes;
        }

        public void ExecuteForEachNode(NodeAction action)
        {
        }

        [XmlIgnore()]
        public string Key
        {
            // The tree key is ReportId, the same value that keys ReportsList.
            get { return ReportId; }
        }

        [XmlIgnore()]
        public string Caption
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [XmlIgnore()]
        public IEnumerable<ITreeNode> TreeNodes
        {
            get { return treeNodes; }
        }

        [XmlIgnore()]
        public bool HasChildNodes
        {
            get { return false; }
        }

        [XmlIgnore()]
        public bool IsChecked { get; set; }

        [XmlIgnore()]
        public bool IsExpanded { get; set; }

        [XmlIgnore()]
        public bool IsSelectable
        {
            get { return true; }
        }

        [XmlIgnore()]
        public bool CanCheck
        {
            get { return false; }
        }

        [XmlIgnore()]
        public Func<object, bool> CanCheckAction { get; set; }

    }
}
