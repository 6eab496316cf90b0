/*
 * Renders a stored goods line as a markdown form. It shows a heading with the sequence number and
 * commodity code, then the description, then a two-column table of amount, weights, value and
 * balance with labels from Lang.
 */
using Microsoft.Extensions.Logging;
using System.Text;

namespace Fendezo.Muitine.Warehouse.ReleaseHead
{
    /// <summary>
    /// The view of a stored goods line: its code, description and quantities.
    /// </summary>
    public class MsStorageDetailHtmlViewRenderer : Core.Markup.MuitineFormMarkdownRenderer
    {
        public MsStorageDetailHtmlViewRenderer(MsStorageDetail dataSource = null, ILogger logger = null) : base(dataSource, logger)
        {
        }

        protected override string GetTemplate()
        {
            var sb = new StringBuilder();
            sb.AppendLine("# {{MsStorageDetail.SequenceNumber}}. {{MsStorageDetail.CommodityCode}}");
            sb.AppendLine("{{MsStorageDetail.Description}}").AppendLine();
            // An empty header row and two left-aligned columns make a table of label and value
            // pairs with no visible headings. The braced line before it carries the table's style
            // class.
            sb.AppendLine("{.markdown-fields-left}\r\n|||\r\n|:--|:--|");
            // In the interpolated lines each {{{{ yields {{, so the output keeps the same
            // double-brace placeholders as the plain lines above.
            sb.AppendLine($"|{Klevas.Lang.GetString("Kiekis")}: |**{{{{MsStorageDetail.Total.Amount}}}} {{{{MsStorageDetail.Total.Unit}}}}**|");
            sb.AppendLine($"|{Klevas.Lang.GetString("Brutto")}: |**{{{{MsStorageDetail.Total.Brutto}}}}**|");
            sb.AppendLine($"|{Klevas.Lang.GetString("Netto")}: |**{{{{MsStorageDetail.Total.Netto}}}}**|");
            sb.AppendLine($"|{Klevas.Lang.GetString("Verte")}: |**{{{{MsStorageDetail.Total.Value}}}} {{{{MsStorageDetail.Total.Currency}}}}**|");
            sb.AppendLine($"|{Klevas.Lang.GetString("Likutis")}: |**{{{{MsStorageDetail.Balance.Amount}}}}**|");
            return sb.ToString();
        }
    }
}
