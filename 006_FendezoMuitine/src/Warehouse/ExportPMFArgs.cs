/*
 * Argument row for the report export, holding a date range, an output folder and a zip flag kept
 * in an environment parameter. Its Save override does nothing.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Parameters;

using System;

namespace Fendezo.Muitine.Warehouse
{
    public class ExportPMFArgs : OrmEntityRow
    {
        public ExportPMFArgs() : base()
        {
            EnvironmentCore = MuitineApplication.Environment;
            // The export folder defaults to the environment's user directory. The date range
            // defaults to everything up to the moment of construction.
            this.PMFexportPath = EnvironmentCore.UserDirectory;
            this.ZipFilesParameter = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "ZipFilesParameter", false, "", "");
        }
        public DateTime ReportDataFrom { get; set; } = DateTime.MinValue;
        public DateTime ReportDataTo { get; set; } = DateTime.Now;
        public string PMFexportPath { get; set; }
        /// <summary>
        /// ZipFiles has no storage of its own: it reads and writes the value of ZipFilesParameter,
        /// which starts as false.
        /// </summary>
        public bool ZipFiles { get => ZipFilesParameter.Value; set => ZipFilesParameter.Value = value; }
        public MuitineEnvironmentParameter<bool> ZipFilesParameter { get; set; }

        public override void Save(bool fromCache)
        {

        }
    }
}
