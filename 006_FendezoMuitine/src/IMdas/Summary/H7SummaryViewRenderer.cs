/*
 * Supplies the text template for the H7 summary. The base renderer fills in the template, and
 * H7SummaryUiModelForm calls Run and then shows Result. The template is a heading, the
 * registration number line and a pipe-delimited table. Each {{path}} placeholder names a value
 * under HxDocument, and each LOOP/ENDLOOP pair repeats its enclosed text per element of the named
 * collection.
 */
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.IMdas.Hx;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Reflection.Emit;
using System.Text;

namespace Fendezo.Muitine.IMdas.Summary
{
    public class H7SummaryViewRenderer : MuitineFormMarkdownRenderer
    {
        public H7SummaryViewRenderer(
            HxDocument dataSource = null,
            ILogger logger = null)
            : base(dataSource, logger)
        {
        }

        protected override string GetTemplate()
        {
            var hx = this.DataSource as HxDocument;

            StringBuilder sb = new StringBuilder();
            // Append rather than AppendLine keeps the heading and the registration number on the
            // same line.
            sb.Append("INFORMACIJA apie H7  ");
            sb.AppendLine("Registracijos numeris (LRN) {{HxDocument.Declaration.GoodsShipment.ReferenceNumberUCR}}");
            sb.AppendLine("Įvestos sekančios prekės:");
            // The outer GoodsItem loop emits one table row per goods item. Inside it, nested loops
            // concatenate every additional procedure, additional information text, previous,
            // supporting and transport document reference into a single cell. The last cell reads
            // the VAT identification number from GoodsShipment rather than from the item, so every
            // row repeats the same value. Placeholder paths are written in mixed case, for example
            // goodsitemnumber and grossMass under the same prefix. Keep any new placeholder's path
            // consistent with the existing ones when editing.
            sb.AppendLine("\r\n|NR      |  KODAS | APRAŠYMAS | SAVOJI VERTĖ | MASĖ |PAK. SK | TRANSP.IŠL.| PVM | PROCED.POŽYMIS | PAPILDOMA INF. |PIRMINIS DOK. |PAPILDOMAS DOK. | PAVADINIMAS | TRANSPORTO DOK. |IOSS NR.|\r\n|--:|:--|:--|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|--:|\r\n||\r\n|{{LOOP HxDocument.Declaration.GoodsShipment.GoodsItem}}\r\n{{HxDocument.Declaration.GoodsShipment.GoodsItem.goodsitemnumber}} | {{hxdocument.declaration.goodsshipment.goodsitem.commoditycode.harmonisedsystemsubheadingcode}} | {{hxdocument.declaration.goodsshipment.goodsitem.descriptionofgoods}} | {{hxdocument.declaration.goodsshipment.goodsitem.intrinsicvalue.amount}} {{hxdocument.declaration.goodsshipment.goodsitem.intrinsicvalue.currency}} |{{HxDocument.Declaration.GoodsShipment.GoodsItem.grossMass}} | {{hxdocument.declaration.goodsshipment.goodsitem.packaging.numberofpackages}} |{{hxdocument.declaration.goodsshipment.goodsitem.transportcoststodestination.amount}} {{hxdocument.declaration.goodsshipment.goodsitem.transportcoststodestination.currency}} | {{hxdocument.declaration.goodsshipment.goodsitem.totalDutiesAndTaxesAmount}}  | {{LOOP hxdocument.Declaration.GoodsShipment.GoodsItem.AdditionalProcedure}}{{hxdocument.Declaration.GoodsShipment.GoodsItem.AdditionalProcedure.additionalProcedure}}{{ENDLOOP hxdocument.Declaration.GoodsShipment.GoodsItem.AdditionalProcedure}}| {{LOOP hxdocument.declaration.goodsshipment.goodsItem.additionalinformation}}{{hxdocument.declaration.goodsshipment.goodsItem.additionalinformation.text}}{{ENDLOOP hxdocument.declaration.goodsshipment.goodsItem.additionalinformation}} |{{LOOP hxdocument.declaration.goodsshipment.goodsitem.previousdocument}}{{hxdocument.declaration.goodsshipment.goodsitem.previousdocument.referencenumber}} {{ENDLOOP hxdocument.declaration.goodsshipment.goodsitem.previousdocument}}| {{LOOP hxdocument.declaration.goodsshipment.goodsitem.supportingdocument}}{{hxdocument.declaration.goodsshipment.goodsitem.supportingdocument.referencenumber}}{{ENDLOOP hxdocument.declaration.goodsshipment.goodsitem.supportingdocument}}| {{hxdocument.declaration.goodsshipment.goodsitem.exporter.name}} |{{LOOP hxdocument.declaration.goodsshipment.goodsitem.transportdocument}}{{hxdocument.declaration.goodsshipment.goodsitem.transportdocument.referencenumber}}{{ENDLOOP hxdocument.declaration.goodsshipment.goodsitem.transportdocument}}|{{hxdocument.declaration.goodsshipment.additionalfiscalreference.vatIdentificationnumber}}\r\n|{{ENDLOOP HxDocument.Declaration.GoodsShipment.GoodsItem}}|\r\n");
            return sb.ToString();
        }

    }
}
