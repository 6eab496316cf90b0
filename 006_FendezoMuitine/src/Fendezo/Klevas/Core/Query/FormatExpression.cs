using Fendezo.Klevas.Core.Controls;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A cell format for the result rows that meet all its conditions.
    /// </summary>
    public class FormatExpression : List<FilterExpression>
    {
        public FormatExpression(QueryTemplateCore template, string caption, CellFormat format)
        {
            Template = template;
            Caption = caption;
            Format = format;
        }

        public QueryTemplateCore Template { get; }

        public string Caption { get; set; }

        public CellFormat Format { get; set; }

        public bool IsMatch(DataRow row) => Count > 0 && FilterExpression.IsMatch(this, row);
    }
}
