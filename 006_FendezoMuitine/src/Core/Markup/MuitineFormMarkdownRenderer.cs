using Fendezo.Framework.Core.Documents;
using Markdig;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Markup
{
    /// <summary>
    /// Renders a markdown template filled from a data source into an HTML page. Placeholders are
    /// {{Root.member.member}} (Root is the data source's class name; names are matched without
    /// regard to case) and {{LOOP path}} ... {{ENDLOOP path}} repeats its body for every element
    /// of the list at path, the path then naming the current element.
    /// </summary>
    public abstract class MuitineFormMarkdownRenderer
    {
        private static readonly Regex LoopRegex = new Regex(@"\{\{\s*LOOP\s+(?<path>[\w.]+)\s*\}\}(?<body>.*?)\{\{\s*ENDLOOP\s+\k<path>\s*\}\}", RegexOptions.Singleline | RegexOptions.IgnoreCase);

        private static readonly Regex FieldRegex = new Regex(@"\{\{\s*(?<path>[\w.]+)\s*\}\}");

        private static readonly MarkdownPipeline Pipeline = new MarkdownPipelineBuilder().UseAdvancedExtensions().Build();

        protected MuitineFormMarkdownRenderer(object dataSource = null, ILogger logger = null)
        {
            DataSource = dataSource;
            Logger = logger;
        }

        public object DataSource { get; set; }

        protected ILogger Logger { get; }

        /// <summary>
        /// Markdown to render instead of GetTemplate's.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// The rendered page after Run.
        /// </summary>
        public string Result { get; protected set; }

        /// <summary>
        /// The markdown template of the page.
        /// </summary>
        protected abstract string GetTemplate();

        public void Run()
        {
            var template = Source ?? GetTemplate() ?? "";
            var markdown = Fill(template);
            Result = Render(markdown);
        }

        public Task RunAsync()
        {
            return Task.Run(() => Run());
        }

        /// <summary>
        /// Turns the filled markdown into the result.
        /// </summary>
        protected virtual string Render(string markdown)
        {
            var body = Markdown.ToHtml(markdown, Pipeline);
            var page = new StringBuilder();
            page.AppendLine("<!DOCTYPE html>");
            page.AppendLine("<html><head><meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\"/><meta charset=\"utf-8\"/>");
            page.AppendLine("<style>");
            page.AppendLine("body { font-family: Segoe UI, Arial, sans-serif; font-size: 10pt; margin: 8px; }");
            page.AppendLine("table { border-collapse: collapse; }");
            page.AppendLine("th, td { border: 1px solid #c0c0c0; padding: 2px 6px; }");
            page.AppendLine(".markdown-body-left, .markdown-fields-left td { text-align: left; }");
            page.AppendLine("</style></head><body>");
            page.Append(body);
            page.AppendLine("</body></html>");
            return page.ToString();
        }

        /// <summary>
        /// Replaces the loops and placeholders of the template with the data source's values.
        /// </summary>
        protected string Fill(string template)
        {
            var rootName = DataSource?.GetType().Name;
            return FillScope(template, rootName ?? "", DataSource);
        }

        private string FillScope(string text, string scopePath, object scope)
        {
            text = LoopRegex.Replace(text, match =>
            {
                var path = match.Groups["path"].Value;
                var list = Resolve(path, scopePath, scope) as IEnumerable;
                if (list == null || list is string)
                    return "";
                var result = new StringBuilder();
                foreach (var element in list)
                    result.Append(FillScope(match.Groups["body"].Value, path, element));
                return result.ToString();
            });
            return FieldRegex.Replace(text, match =>
            {
                var path = match.Groups["path"].Value;
                var value = Resolve(path, scopePath, scope);
                return FormatValue(value);
            });
        }

        /// <summary>
        /// The value at path; a path that starts with the scope's path is read from the scope
        /// object, any other from the data source.
        /// </summary>
        private object Resolve(string path, string scopePath, object scope)
        {
            string[] segments;
            object current;
            if (!string.IsNullOrEmpty(scopePath) && (path.Equals(scopePath, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(scopePath + ".", StringComparison.OrdinalIgnoreCase)))
            {
                current = scope;
                segments = path.Length > scopePath.Length ? path.Substring(scopePath.Length + 1).Split('.') : new string[0];
            }
            else
            {
                current = DataSource;
                var all = path.Split('.');
                segments = all.Length > 0 && IsRootName(all[0]) ? SubArray(all, 1) : all;
            }
            foreach (var segment in segments)
            {
                if (current == null)
                    return null;
                current = Unwrap(current);
                if (current == null)
                    return null;
                // The name as written first: a group may hold the item and its text under names
                // that differ only in case (referenceNumberUCR, ReferenceNumberUCR).
                var property = current.GetType().GetProperty(segment, BindingFlags.Public | BindingFlags.Instance)
                    ?? current.GetType().GetProperty(segment, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    current = property.GetValue(current, null);
                    continue;
                }
                var field = current.GetType().GetField(segment, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (field == null)
                {
                    Logger?.LogDebug("Markdown template member {Member} not found on {Type}", segment, current.GetType().Name);
                    return null;
                }
                current = field.GetValue(current);
            }
            return current;
        }

        /// <summary>
        /// The first part of a path names the data source by its class or one of its base
        /// classes.
        /// </summary>
        private bool IsRootName(string name)
        {
            for (var type = DataSource?.GetType(); type != null && type != typeof(object); type = type.BaseType)
                if (type.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        private static object Unwrap(object value)
        {
            if (value is IDocumentItem item)
                return item.ValueObject;
            return value;
        }

        private static string[] SubArray(string[] items, int start)
        {
            var result = new string[items.Length - start];
            Array.Copy(items, start, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// The text of a value in the markdown; a '|' is escaped so it does not split a table
        /// cell.
        /// </summary>
        protected virtual string FormatValue(object value)
        {
            value = Unwrap(value);
            string text;
            switch (value)
            {
                case null:
                    return "";
                case DateTime date:
                    text = date.TimeOfDay == TimeSpan.Zero ? date.ToString("d", CultureInfo.CurrentCulture) : date.ToString("g", CultureInfo.CurrentCulture);
                    break;
                case IFormattable formattable:
                    text = formattable.ToString(null, CultureInfo.CurrentCulture);
                    break;
                default:
                    text = WebUtility.HtmlEncode(value.ToString());
                    break;
            }
            return text.Replace("|", "\\|");
        }
    }
}
