/*
 * Turns markdown from Source into an RTF string for the warning box. The overrides give the base
 * class its template, the value formatting and the final rendering. Render parses the markdown
 * with a shared Markdig pipeline and writes an RTF header. WriteBlock then walks the blocks and
 * WriteInlines walks the inline content, both recursively, and every piece of literal text goes
 * through Escape. Block or inline kinds that no case matches are dropped.
 */
using Markdig;
using Markdig.Extensions.Tables;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Core.Markup
{
    /// <summary>
    /// Renders markdown (Source) into rich text for the warning box.
    /// </summary>
    public class MuitineWarningMarkdownRenderer : MuitineFormMarkdownRenderer
    {
        /// <summary>
        /// Built once and shared by every instance. UseAdvancedExtensions turns on pipe tables,
        /// among other extensions, which is why the Table case below can occur.
        /// </summary>
        private static readonly MarkdownPipeline Pipeline = new MarkdownPipelineBuilder().UseAdvancedExtensions().Build();

        public MuitineWarningMarkdownRenderer(object dataSource, ILogger logger = null) : base(dataSource, logger)
        {
        }

        protected override string GetTemplate()
        {
            // A null Source renders as an empty document.
            return Source ?? "";
        }

        protected override string FormatValue(object value)
        {
            // A null value becomes empty text instead of throwing.
            return value?.ToString() ?? "";
        }

        protected override string Render(string markdown)
        {
            var document = Markdown.Parse(markdown ?? "", Pipeline);
            var rtf = new StringBuilder();
            // RTF version 1, ANSI, a default font 0 with a single font table entry, and \fs18
            // meaning 18 half-points, which is 9 pt. The closing brace that is appended after the
            // blocks ends this group.
            rtf.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Segoe UI;}}\fs18 ");
            foreach (var block in document)
                WriteBlock(rtf, block);
            rtf.Append("}");
            return rtf.ToString();
        }

        private static void WriteBlock(StringBuilder rtf, Block block)
        {
            switch (block)
            {
                case HeadingBlock heading:
                    // Level 1 headings get 13 pt bold and deeper levels get 11 pt bold. The braces
                    // keep the size and the bold from carrying over into later text.
                    rtf.Append(heading.Level <= 1 ? @"{\b\fs26 " : @"{\b\fs22 ");
                    WriteInlines(rtf, heading.Inline);
                    rtf.Append(@"}\par\par ");
                    break;
                case ParagraphBlock paragraph:
                    WriteInlines(rtf, paragraph.Inline);
                    // Two \par controls leave a blank line after each paragraph.
                    rtf.Append(@"\par\par ");
                    break;
                case ListBlock list:
                    // Each list item starts with a bullet. Paragraphs inside an item are written
                    // on the bullet's line without their own \par. Other nested blocks, such as
                    // sub-lists, go through WriteBlock.
                    foreach (var item in list.OfType<ListItemBlock>())
                    {
                        rtf.Append(@"\bullet  ");
                        foreach (var inner in item)
                        {
                            if (inner is ParagraphBlock itemParagraph)
                                WriteInlines(rtf, itemParagraph.Inline);
                            else
                                WriteBlock(rtf, inner);
                        }
                        rtf.Append(@"\par ");
                    }
                    rtf.Append(@"\par ");
                    break;
                case Table table:
                    // Each row becomes one line, with cells separated by tabs and header rows in
                    // bold. Only the paragraph content of a cell is written.
                    foreach (var row in table.OfType<TableRow>())
                    {
                        var first = true;
                        foreach (var cell in row.OfType<TableCell>())
                        {
                            if (!first)
                                rtf.Append(@"\tab ");
                            first = false;
                            if (row.IsHeader)
                                rtf.Append(@"{\b ");
                            foreach (var inner in cell.OfType<ParagraphBlock>())
                                WriteInlines(rtf, inner.Inline);
                            if (row.IsHeader)
                                rtf.Append("}");
                        }
                        rtf.Append(@"\par ");
                    }
                    rtf.Append(@"\par ");
                    break;
                // This case must come after HeadingBlock and ParagraphBlock, because those are
                // also LeafBlocks. Other leaves that have text, such as code blocks, are written
                // as escaped raw lines, with each newline turned into \par.
                case LeafBlock leaf when leaf.Lines.Lines != null:
                    rtf.Append(Escape(leaf.Lines.ToString()).Replace("\n", @"\par "));
                    rtf.Append(@"\par\par ");
                    break;
                // This case must come after ListBlock and Table, because those are containers too.
                // Any other container, for example a quote, is flattened into its children with no
                // extra formatting.
                case ContainerBlock container:
                    foreach (var inner in container)
                        WriteBlock(rtf, inner);
                    break;
            }
        }

        private static void WriteInlines(StringBuilder rtf, ContainerInline inlines)
        {
            // A heading or paragraph may have no inline content at all.
            if (inlines == null)
                return;
            foreach (var inline in inlines)
            {
                switch (inline)
                {
                    case LiteralInline literal:
                        rtf.Append(Escape(literal.Content.ToString()));
                        break;
                    case EmphasisInline emphasis:
                        // A DelimiterCount of 2 or more is bold and 1 is italic. For example,
                        // **a** becomes {\b a} and *a* becomes {\i a}.
                        rtf.Append(emphasis.DelimiterCount >= 2 ? @"{\b " : @"{\i ");
                        WriteInlines(rtf, emphasis);
                        rtf.Append("}");
                        break;
                    case CodeInline code:
                        // Inline code is written as plain escaped text, without any code styling.
                        rtf.Append(Escape(code.Content));
                        break;
                    case LineBreakInline _:
                        rtf.Append(@"\line ");
                        break;
                    // This case must come after EmphasisInline, which is itself a ContainerInline.
                    // Other containers, such as links, are reduced to the text they contain.
                    case ContainerInline container:
                        WriteInlines(rtf, container);
                        break;
                }
            }
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (var ch in text ?? "")
            {
                if (ch == '\\' || ch == '{' || ch == '}')
                    result.Append('\\').Append(ch);
                else if (ch > 127)
                    result.Append(@"\u").Append((int)(short)ch).Append('?');
                else
                    result.Append(ch);
            }
            return result.ToString();
        }
    }
}
