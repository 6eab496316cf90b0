using System.Text;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Markup;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Warehouse
{
    internal class GuaranteeReportHtmlViewRenderer : MuitineFormMarkdownRenderer
    {
        public GuaranteeReportHtmlViewRenderer(GuaranteeReportProperties dataSource = null, ILogger logger = null) :
            base(dataSource, logger)
        {
        }

        protected override string GetTemplate()
        {
            var data = DataSource as GuaranteeReportProperties;
            var sb = new StringBuilder();

            // Antraštė
            sb.AppendLine(string.Format(@"
# Garantijos naudojimo ataskaita 
## Nuo: {0} iki: {1}
## {2} ( {3} )", data?.DateFrom.ToShortDateString(), data?.DateTo.ToShortDateString(), data?.Warehouse?.Code, data?.Warehouse?.Name));

            // Jei nėra duomenų grąžinama tuščia ataskaita
            if (data?.Report == null)
            {
                sb.AppendLine("Nėra duomenų");
                return sb.ToString();
            }

            // Duomenys
            sb.AppendLine(string.Format(@"{{.markdown-fields-left}}
||
|:--|--:|
|Naudojama: |**{0} EUR**|
|Likutis:   |**{1} EUR**|
|Viso:      |**{2} EUR**|

Maksimali panaudota garantijos suma: **{3} EUR**
", data.Report.Used, data.Report.Balance, data.Report.Total, data.Report.MaxUsed));

            if (data?.Report?.History?.Count > 0)
            {
                sb.AppendLine(@"
### Istorija

|Data|Panaudota|Likutis|
|:--|--:|--:|");
                foreach (var record in data?.Report?.History)
                    sb.AppendLine(string.Format(@"|{0}|{1}|{2}", record.Date.ToShortDateString(), record.Used, record.Balance));
            }

            return sb.ToString();
        }
    }
}
