/*
 * Builds a Markdown template for a DTAR shipment head: a title with the reference and its type,
 * then a two-column table of labelled fields. Labels come from Lang.GetString. Values stay as
 * DtarHead placeholders, which the MuitineFormMarkdownRenderer base fills from the data source.
 */
using Fendezo.Klevas;
using Microsoft.Extensions.Logging;
using System.Text;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// The view of a DTAR shipment head: its reference, parties and packages.
    /// </summary>
    public class DtarHeadHtmlViewRenderer : Core.Markup.MuitineFormMarkdownRenderer
    {
        public DtarHeadHtmlViewRenderer(DtarHead dataSource = null, ILogger logger = null) : base(dataSource, logger)
        {
        }

        protected override string GetTemplate()
        {
            var sb = new StringBuilder();
            // In an interpolated string each doubled brace gives one brace, so
            // {{{{DtarHead.ReferenceUCR}}}} comes out as {{DtarHead.ReferenceUCR}}, the
            // placeholder form.
            sb.AppendLine($"# {Lang.GetString("Siunta")} {Lang.GetString("NrDot")} {{{{DtarHead.ReferenceUCR}}}} {{{{DtarHead.ReferenceUCRType}}}}");
            sb.AppendLine();
            // The attribute line marks the table that follows. The empty header row and :--|:--
            // make two left-aligned columns, with labels on the left and bold values on the right.
            sb.AppendLine("{.markdown-fields-left}\r\n|||\r\n|:--|:--|");
            sb.AppendLine($"|{Lang.GetString("AtvykimoData")}: |**{{{{DtarHead.RegistrationDate}}}}**|");
            sb.AppendLine($"|{Lang.GetString("Eksportuotojas")}: |**{{{{DtarHead.Exporter.Title1}}}}**|");
            sb.AppendLine($"|{Lang.GetString("Importuotojas")}: |**{{{{DtarHead.Importer.Title1}}}}**|");
            sb.AppendLine($"|{Lang.GetString("Brutto")}: |**{{{{DtarHead.Brutto}}}}**|");
            sb.AppendLine($"|{Lang.GetString("PakuociuRusis")}: |**{{{{DtarHead.KindOfPackages}}}}**|");
            sb.AppendLine($"|{Lang.GetString("PakuociuKiekis")}: |**{{{{DtarHead.AmountOfPieces}}}}**|");
            sb.AppendLine($"|{Lang.GetString("PakuociuZenklaiNr")}: |**{{{{DtarHead.Marks}}}}**|");
            sb.AppendLine($"|{Lang.GetString("PapildomaInformacija")}: |**{{{{DtarHead.AdditionalInfo}}}}**|");
            sb.AppendLine($"|{Lang.GetString("Pastabos")}: |**{{{{DtarHead.Remarks}}}}**|");
            return sb.ToString();
        }
    }
}
