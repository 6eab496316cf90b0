/*
 * Builds a markdown page with a localized heading followed by the restriction text of one tax
 * item, and records whether any restriction text was produced. GetTemplate calls GetRequirements,
 * which joins restrictions from the item's TaxesData and from the item itself, turns the first
 * line containing a literal backslash-b marker into a second-level heading, and replaces newlines
 * with double HTML breaks.
 */
using System;
using System.Linq;
using System.Text;

using Microsoft.Extensions.Logging;

using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Muitine.Customs.BD.Taxes {
	public class TaxRequirementsHtmlViewRenderer : MuitineFormMarkdownRenderer {

		public bool RequirementsExists { get; set; } = true;

		public TaxRequirementsHtmlViewRenderer(MuitasTaxesFormItem dataSource = null, ILogger logger = null)
			: base(dataSource, logger)
		{
		}

		#region Template
		protected override string GetTemplate() {
			var str = new StringBuilder();


			str.AppendLine(@"" + $@"# {Lang.GetString("Reikalavimai")}").AppendLine();

			var result = GetRequirements();

			// Set only while the template is built, so callers read it after rendering; before
			// that it keeps its default of true.
			RequirementsExists = !string.IsNullOrEmpty(result);
			str.Append(result).AppendLine();

			return str.ToString();
		}
		#endregion

		public string GetRequirements() {
			var str = new StringBuilder();
			var dataSource = DataSource as MuitasTaxesFormItem;

			AddRestrictions(str, dataSource.TaxesData.Restrictions);
			AddRestrictions(str, dataSource.Restrictions);

			var markdown = str.ToString();
			var title = markdown.Split('\n').FirstOrDefault(it => it.Contains("\\b"));

			if(!string.IsNullOrEmpty(title))
				markdown = markdown.Replace(title, "## " + title.Replace("\\b", "") + " {.markdown-fields-left} \n");

			return markdown.Replace(System.Environment.NewLine, "<br><br>");
		}

        private void AddRestrictions(StringBuilder sb, MuitasTaxesRestrictions restrictions)
		{
			// An empty restriction set adds nothing, so an item with no restrictions yields an
			// empty string.
			if (restrictions.Count == 0)
				return;

			var restrictionsText = restrictions.ToTitle(true);

			if (!string.IsNullOrWhiteSpace(restrictionsText))
				sb.AppendLine(restrictionsText);
		}
	}
}
