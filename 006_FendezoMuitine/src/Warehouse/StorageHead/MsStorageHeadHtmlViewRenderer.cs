/*
 * Builds the markdown template for the HTML view of a storage head. Field values are written as
 * {{MsStorageHead.X}} placeholders, and the data source only decides which lines appear.
 */
using Fendezo.Klevas.Core.Orm;
using Microsoft.Extensions.Logging;
using System.Text;

namespace Fendezo.Muitine.Warehouse.StorageHead
{
    internal class MsStorageHeadHtmlViewRenderer : Core.Markup.MuitineFormMarkdownRenderer
    {
        public MsStorageHeadHtmlViewRenderer(MsStorageHead dataSource = null, ILogger logger = null) : base(dataSource, logger)
        {

        }

        protected override string GetTemplate()
        {
            MsStorageHead dataSource = this.DataSource as MsStorageHead;
            // References are updated before any field is read for the template.
            dataSource.UpdateReferencesKeys();

            var sb = new StringBuilder();
            sb.Append("# {{MsStorageHead.StorageProcedureTitle}} ( Įvežimas ) Nr. {{MsStorageHead.Reference}}").AppendLine();
            sb.Append("## {{MsStorageHead.ConsignmentDate}} ");
            // The confirmation date is written only for confirmed entries; otherwise the heading
            // line just ends.
            if (dataSource.IsConfirmed) sb.AppendLine("( Patvirtintas {{MsStorageHead.ConfirmDate}}) "); else sb.AppendLine();

            var alert = dataSource.GetGuaranteeAlert();
            // A non-blank guarantee alert appears in bold red, set off by blank lines.
            if (!string.IsNullOrWhiteSpace(alert)) sb.AppendLine().AppendLine("<span style=\"color:red\">**" + alert + "**</span>").AppendLine();

            sb.AppendLine("{.markdown-fields-left}\r\n|||\r\n|:--|:--|\r\n|Sandėlis: |**{{MsStorageHead.WarehouseDescription}}**|\r\n|Įvežimo dokumentas: |**{{MsStorageHead.DeclarationCode}} {{MsStorageHead.DeclarationMrn}} {{MsStorageHead.DeclarationDate}}**|\r\n");

            // The owner line needs both code and name non-blank.
            if (!string.IsNullOrWhiteSpace(dataSource.OwnerCode) && !string.IsNullOrWhiteSpace(dataSource.OwnerName)) sb.AppendLine("Savininkas: **{{MsStorageHead.OwnerCode}}, {{MsStorageHead.OwnerName}}**").AppendLine();
            if (!string.IsNullOrWhiteSpace(dataSource.DocumentsText)) sb.AppendLine("Dokumentai: **{{MsStorageHead.DocumentsText}}**").AppendLine();
            return sb.ToString();
        }
    }
}
