using Fendezo.Muitine.Basic.Classification.HelpasBd;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Microsoft.Extensions.Logging;
using System.Text;

namespace Fendezo.Muitine.Customs.Bd.Help
{
    /// <summary>
    /// Help html renderer.
    /// </summary>
    /// <seealso cref="MuitineFormMarkdownRenderer" />
    internal class ShowBdHelpHtmlViewRenderer : MuitineFormMarkdownRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowBdHelpHtmlViewRenderer"/> class.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="logger">The logger.</param>
        public ShowBdHelpHtmlViewRenderer(helpasbd dataSource = null, ILogger logger = null) : base(dataSource, logger) { }

        /// <summary>
        /// Inherited classes must implement this method and provide template.
        /// </summary>
        /// <returns>Template of class.</returns>
        protected override string GetTemplate() {
            helpasbd classifier = DataSource as helpasbd;
            StringBuilder result = new StringBuilder();
            // The template is a single placeholder; the base renderer fills it from the details
            // field of the helpasbd data source, so the page shows only that text.
            result.AppendLine(" {{helpasbd.details}}");
            return result.ToString();
        }
    }
}
