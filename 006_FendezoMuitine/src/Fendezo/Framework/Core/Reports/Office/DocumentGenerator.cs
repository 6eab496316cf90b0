using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Fendezo.Framework.Core.Reports.Office
{
	/// <summary>
	/// Fills an Office document template (Word .docx, Excel .xlsx) with the data of a report
	/// template and writes the result. Fields in the template are written {{Name}}; a member of a
	/// member is {{Name.Member}}. A row of a table (Word) or sheet (Excel) holding {{List.Member}}
	/// is repeated for every record of List. Excel templates are filled by MiniExcel, Word
	/// templates through the Open XML SDK.
	/// </summary>
	public static class DocumentGenerator
	{
		private static readonly Regex FieldPattern = new Regex(@"\{\{\s*([^{}]+?)\s*\}\}");

		/// <summary>
		/// Fills the template, of the kind its file extension tells, into outputFile.
		/// </summary>
		public static void Generate(ReportTemplate template, string templateFile, string outputFile)
		{
			string extension = (Path.GetExtension(templateFile) ?? "").ToLowerInvariant();
			Generate(extension == ".xlsx" || extension == ".xlsm" ? "excel" : "word", template, templateFile, outputFile);
		}

		/// <summary>
		/// Fills the template into outputFile; documentType is "word" or "excel".
		/// </summary>
		public static void Generate(string documentType, ReportTemplate template, string templateFile, string outputFile)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputFile)));
			Dictionary<string, object> values = GetValues(template);
			if (string.Equals(documentType, "excel", StringComparison.OrdinalIgnoreCase))
			{
				// The template is read before the output is made, so a missing one leaves no empty file.
				byte[] templateBytes = File.ReadAllBytes(templateFile);
				if (File.Exists(outputFile))
					File.Delete(outputFile);
				MiniExcelLibs.MiniExcel.SaveAsByTemplate(outputFile, templateBytes, ToExcelValues(values));
			}
			else if (string.Equals(documentType, "word", StringComparison.OrdinalIgnoreCase))
			{
				File.Copy(templateFile, outputFile, true);
				FillWordDocument(outputFile, values);
			}
			else
			{
				throw new ArgumentException(documentType, nameof(documentType));
			}
		}

		/// <summary>
		/// The values of a template node: the members of its data object (a list is kept under
		/// the node's name), and every child node under its name.
		/// </summary>
		private static Dictionary<string, object> GetValues(ReportTemplate node)
		{
			var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			object data = node.DataSource;
			if (data is DataTable || (data is IEnumerable && !(data is string)))
			{
				values[node.Name ?? ""] = ToValue(data);
			}
			else if (data != null)
			{
				foreach (PropertyInfo property in data.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (property.GetIndexParameters().Length > 0 || values.ContainsKey(property.Name))
						continue;
					values[property.Name] = ToValue(property.GetValue(data, null));
				}
			}
			foreach (ReportTemplate child in node.Children)
				values[child.Name ?? ""] = child.Children.Count == 0 && (child.DataSource is IEnumerable || child.DataSource is DataTable) && !(child.DataSource is string)
					? ToValue(child.DataSource)
					: GetValues(child);
			return values;
		}

		/// <summary>
		/// A value as the template libraries read it: a table or a list becomes a list of records
		/// (a table's rows as name/value records); anything else stays as it is.
		/// </summary>
		private static object ToValue(object value)
		{
			if (value is DataTable table)
				return table.Rows.Cast<DataRow>().Select(row => (object)table.Columns.Cast<DataColumn>()
					.ToDictionary(column => column.ColumnName, column => row.IsNull(column) ? null : row[column], StringComparer.OrdinalIgnoreCase)).ToList();
			if (value is IEnumerable list && !(value is string) && !(value is IDictionary))
				return list.Cast<object>().ToList();
			return value;
		}

		/// <summary>
		/// MiniExcel reads {{A.B}} only from a list A, so a record A (an object or a child node's
		/// values, no simple value) is given as a list of itself: its row is filled once.
		/// </summary>
		private static Dictionary<string, object> ToExcelValues(Dictionary<string, object> values)
		{
			var result = new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase);
			foreach (var pair in values)
			{
				object value = pair.Value;
				if (value == null || value is string || (value is IEnumerable && !(value is IDictionary<string, object>)) || value is DateTime || value is decimal || value is DBNull || value.GetType().IsPrimitive || value.GetType().IsEnum)
					continue;
				result[pair.Key] = new List<object> { value };
			}
			return result;
		}

		/// <summary>
		/// The value at a path ("A.B") from the values, records or objects along it; null when a
		/// part is missing.
		/// </summary>
		private static object GetPathValue(object source, string path)
		{
			object current = source;
			foreach (string part in path.Split('.'))
			{
				if (current == null)
					return null;
				if (current is IDictionary<string, object> dictionary)
				{
					object found;
					if (!dictionary.TryGetValue(part, out found))
						found = dictionary.FirstOrDefault(pair => string.Equals(pair.Key, part, StringComparison.OrdinalIgnoreCase)).Value;
					current = found;
					continue;
				}
				PropertyInfo property = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (property == null)
					return null;
				current = property.GetValue(current, null);
			}
			return current;
		}

		private static string FormatValue(object value)
		{
			if (value == null || value is DBNull)
				return "";
			if (value is DateTime date)
				return date.TimeOfDay == TimeSpan.Zero ? date.ToString("d", CultureInfo.CurrentCulture) : date.ToString(CultureInfo.CurrentCulture);
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		private static string ReplaceFields(string text, Func<string, object> valueGetter)
		{
			return FieldPattern.Replace(text, match => FormatValue(valueGetter(match.Groups[1].Value)));
		}

		private static void FillWordDocument(string file, Dictionary<string, object> values)
		{
			using (var document = WordprocessingDocument.Open(file, true))
			{
				var main = document.MainDocumentPart;
				var roots = new List<OpenXmlElement>();
				if (main?.Document?.Body != null)
					roots.Add(main.Document.Body);
				if (main != null)
				{
					roots.AddRange(main.HeaderParts.Select(part => (OpenXmlElement)part.Header).Where(part => part != null));
					roots.AddRange(main.FooterParts.Select(part => (OpenXmlElement)part.Footer).Where(part => part != null));
				}
				foreach (var root in roots)
				{
					RepeatTableRows(root, values);
					foreach (var paragraph in root.Descendants<Paragraph>().ToList())
						ReplaceInParagraph(paragraph, path => GetPathValue(values, path));
				}
				main?.Document?.Save();
			}
		}

		/// <summary>
		/// Repeats each table row that names a field of a list ({{List.Member}}) once for every
		/// record of the list, the fields of the copy filled from the record.
		/// </summary>
		private static void RepeatTableRows(OpenXmlElement root, Dictionary<string, object> values)
		{
			foreach (var row in root.Descendants<TableRow>().ToList())
			{
				string listName = null;
				IList records = null;
				foreach (Match match in FieldPattern.Matches(row.InnerText))
				{
					string path = match.Groups[1].Value;
					int dot = path.LastIndexOf('.');
					if (dot <= 0)
						continue;
					records = GetPathValue(values, path.Substring(0, dot)) as IList;
					if (records != null)
					{
						listName = path.Substring(0, dot);
						break;
					}
				}
				if (listName == null)
					continue;
				string prefix = listName + ".";
				foreach (object record in records)
				{
					var copy = (TableRow)row.CloneNode(true);
					foreach (var paragraph in copy.Descendants<Paragraph>().ToList())
						ReplaceInParagraph(paragraph, path => path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
							? GetPathValue(record, path.Substring(prefix.Length))
							: GetPathValue(values, path));
					row.InsertBeforeSelf(copy);
				}
				row.Remove();
			}
		}

		/// <summary>
		/// Replaces the fields of a paragraph. Word may split a field over several runs, so the
		/// paragraph's text is put together, filled and written back into its first text run.
		/// </summary>
		private static void ReplaceInParagraph(Paragraph paragraph, Func<string, object> valueGetter)
		{
			var texts = paragraph.Descendants<Text>().ToList();
			if (texts.Count == 0)
				return;
			string text = string.Concat(texts.Select(item => item.Text));
			if (!FieldPattern.IsMatch(text))
				return;
			string[] lines = ReplaceFields(text, valueGetter).Replace("\r\n", "\n").Split('\n');
			var first = texts[0];
			first.Text = lines[0];
			first.Space = SpaceProcessingModeValues.Preserve;
			for (int i = 1; i < texts.Count; i++)
				texts[i].Text = "";
			OpenXmlElement last = first;
			for (int i = 1; i < lines.Length; i++)
			{
				var lineBreak = new Break();
				last.InsertAfterSelf(lineBreak);
				var line = new Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve };
				lineBreak.InsertAfterSelf(line);
				last = line;
			}
		}
	}
}
