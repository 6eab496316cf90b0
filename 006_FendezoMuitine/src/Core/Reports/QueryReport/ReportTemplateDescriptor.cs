/*
 * Holds one report template registration: a key, the data type it serves and the function that
 * builds the template for a row. MuitineReportSystemManager indexes these by DataType and by
 * upper-cased Key.
 */
using System;
using Fendezo.Framework.Core.Reports;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{

    public class ReportTemplateDescriptor
    {
        public string Key { get; set; }
        public Type DataType { get; set; }

        public Func<OrmEntityRowCore, ReportTemplate, ReportTemplate> Getter { get; set; }

        public ReportTemplateDescriptor(string key, Type dataType, Func<OrmEntityRowCore, ReportTemplate, ReportTemplate> getter)
        {
            Key = key;
            DataType = dataType;
            Getter = getter;
        }
    }

}
