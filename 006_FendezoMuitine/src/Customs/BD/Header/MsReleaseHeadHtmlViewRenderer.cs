/*
 * Builds a markdown template with {{MsReleaseHead.…}} placeholders for a release head. The
 * template has a title with the storage procedure and reference, and a subtitle with the
 * consignment date. Below them come a two-column field table for the warehouse and the export
 * declaration, and an optional owner line.
 */
using Fendezo.Muitine.Warehouse;
using Microsoft.Extensions.Logging;
using System.Text;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The view of a release head, as the storage head's view shows a storage head.
    /// </summary>
    public class MsReleaseHeadHtmlViewRenderer : Core.Markup.MuitineFormMarkdownRenderer
    {
        public MsReleaseHeadHtmlViewRenderer(MsReleaseHead dataSource = null, ILogger logger = null) : base(dataSource, logger)
        {
        }

        protected override string GetTemplate()
        {
            var dataSource = DataSource as MsReleaseHead;
            // UpdateReferencesKeys runs on every call, before any text is built.
            dataSource.UpdateReferencesKeys();

            var sb = new StringBuilder();
            sb.Append("# {{MsReleaseHead.StorageProcedure}} Nr. {{MsReleaseHead.Reference}}").AppendLine();
            sb.Append("## {{MsReleaseHead.ConsignmentDate}} ");
            // The confirmed mark goes on the subtitle line only when IsConfirmed is set; otherwise
            // that line just ends.
            if (dataSource.IsConfirmed) sb.AppendLine("( Patvirtintas )"); else sb.AppendLine();
            // The table has an empty header row and two left-aligned columns. The declaration
            // row's label comes from Lang, while the warehouse label is fixed text.
            sb.AppendLine("{.markdown-fields-left}\r\n|||\r\n|:--|:--|\r\n|Sandėlis: |**{{MsReleaseHead.WarehouseDescription}}**|\r\n|" + Klevas.Lang.GetString("IsvezimoDokumentas") + ": |**{{MsReleaseHead.DeclarationCode}} {{MsReleaseHead.DeclarationMrn}} {{MsReleaseHead.DeclarationDate}}**|\r\n");
            // The owner line is left out when OwnerCode is null, empty or only whitespace.
            if (!string.IsNullOrWhiteSpace(dataSource.OwnerCode)) sb.AppendLine("Savininkas: **{{MsReleaseHead.OwnerCode}}**").AppendLine();
            return sb.ToString();
        }
    }
}
