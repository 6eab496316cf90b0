/*
 * Builds the Markdown template for a BD document summary. The template has a heading with the
 * registration number and creation time, a table comparing header totals with sums over all goods,
 * and a per-goods table. Placeholders in double braces name paths into the BDDocument and its
 * Header.Print and Goods.Print values. The LOOP/ENDLOOP pair marks the part that repeats for each
 * goods item. The returned string is only the template, and GetTemplate fills no values itself.
 */
using System.Linq;
using System.Text;

using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Markup;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd.Summary
{
	/// <summary>
	/// BD dokumento suvestinės atvaizdavimas
	/// </summary>
	public class BdSummaryViewRenderer : MuitineFormMarkdownRenderer
	{
		/// <summary>
		/// Konstruktorius
		/// </summary>
		/// <param name="dataSource"></param>
		public BdSummaryViewRenderer(BDDocument dataSource = null, ILogger logger = null) : base(dataSource, logger)
		{
		}

		/// <summary>
		/// Suvestinės šablonas
		/// </summary>
		/// <returns></returns>
		protected override string GetTemplate()
		{
			var document = DataSource as BDDocument;

			var template = new StringBuilder();

			// Append rather than AppendLine keeps the registration number on the same line as the
			// heading text.
			template.Append("INFORMACIJA apie BD ");
			template.AppendLine("BD Reg. Nr. {{BDDocument.Header.Print.D07RegistrationNumber}}, sukurtas {{BDDocument.Header.CreationDateTime}}");

			template.AppendLine("Pagrindiniame lape nurodyti bendri kiekiai:");

			// The columns are the header value, the sum over goods and a status. The places,
			// worth, expenses and additional VAT rows get their status from Header.Print. The
			// goods count row repeats D05 in both columns with a fixed OK. The empty || lines
			// separate the rows.
			template.AppendLine(

@"
|Iš viso      |  Pagrind. dalyje | Prekių suma |  
|:--|--:|--:|--:|
||
|Prekių       | L05 **{{BDDocument.Header.D05}}** | Prk   **{{BDDocument.Header.D05}}** | OK |
||
|Vietų        | L06  **{{BDDocument.Header.D06}}** | L31 {{BDDocument.Header.Print.AllGoodsPlacesSum}} | {{BDDocument.Header.Print.AllGoodsPlacesSumStatus}} |
||
|Fakt. vertė  | L22 {{BDDocument.Header.D22.D22B}} {{BDDocument.Header.D22.D22V}}  | L42 {{BDDocument.Header.Print.AllGoodsWorthSum}} {{BDDocument.Header.D22.D22V}} | {{BDDocument.Header.Print.AllGoodsWorthSumStatus}} |
||
|Išlaidų suma | MĮF {{BDDocument.Header.Print.ExpensesSum}} {{BDDocument.Header.Print.ExpensesCurrency}} |  | {{BDDocument.Header.Print.AllGoodsExpensesSumStatus}} 
||
|Papild.PVM vrt|    {{BDDocument.Header.Print.AdditionalPVM}} EUR | {{BDDocument.Header.Print.AllGoodsAdditionalPVM}} EUR | {{BDDocument.Header.Print.AllGoodsAdditionalPVMStatus}} |
");

			// The heading line introduces the goods table that follows.
			template.AppendLine("Įvestos sekančios prekės:");

			// The goods table has twenty columns. LOOP opens inside the first cell and ENDLOOP
			// closes after the last cell, so each goods item emits one row from NR to the tax sum.
			// The row after the loop places header totals under the places, quantity, mass, worth,
			// expenses, statistical value, VAT and tax columns, with empty cells keeping the
			// alignment.
			template.AppendLine(
@"
|NR      |  KODAS | PAVAD | VIETŲ | KIEKIS | VNT| NET | BRUTO | PKIEKIS | PVNT | FAKT | ISLAID_MIF | STAT | PPVM | KS | PRF | Akcizas | Muitas | PVM | Mokesčių suma |
|--:|:--|:--|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|
||
|{{LOOP BDDocument.Goods}}
{{BDDocument.Goods.D321}} | {{BDDocument.Goods.Print.D33Full}} | {{BDDocument.Goods.Print.FullGoodName}} |{{BDDocument.Goods.D31.D311.D311VS}} | {{BDDocument.Goods.D41.D41K}} | {{BDDocument.Goods.D41.D41V}} | {{BDDocument.Goods.D38}} | {{BDDocument.Goods.D35}} | {{BDDocument.Goods.D31.D313.D313K}} | {{BDDocument.Goods.D31.D313.D313VK}} | {{BDDocument.Goods.Print.D42WithCurrencyPrint}} |{{BDDocument.Goods.Print.Expenses}} | {{BDDocument.Goods.D46}} | {{BDDocument.Goods.Print.AdditionalPVM}} EUR | {{BDDocument.Goods.D34.D34A}} |{{BDDocument.Goods.D36}} | {{BDDocument.Goods.Print.AkcizasTaxesSum}} | {{BDDocument.Goods.Print.MuitasTaxesSum}} | {{BDDocument.Goods.Print.PVMTaxesSum}} |{{BDDocument.Goods.D47.D47S}} {{ENDLOOP BDDocument.Goods}}|
||
|||| {{BDDocument.Header.Print.AllGoodsPlacesSum}} |{{BDDocument.Header.Print.AllGoodsQuantitySum}} | |{{BDDocument.Header.Print.AllGoodsNettoMassSum}} | {{BDDocument.Header.Print.AllGoodsBruttoMassSum}} |{{BDDocument.Header.Print.AllGoodsPkiekisSum}} || {{BDDocument.Header.Print.AllGoodsWorthSum}} {{BDDocument.Header.D22.D22V}} |{{BDDocument.Header.Print.AllGoodsExpensesSum}}| {{BDDocument.Header.Print.AllGoodsStatisticalValueSum}}|{{BDDocument.Header.Print.AllGoodsAdditionalPVM}} EUR |||{{BDDocument.Header.Print.AllAkcizasTaxesSum}} |{{BDDocument.Header.Print.AllMuitasTaxesSum}}| {{BDDocument.Header.Print.AllPVMTaxesSum}}|{{BDDocument.Header.Print.AllTaxesSum}}  
");

			// Returns the accumulated template text as a single string.
			return template.ToString();
		}
	}
}
