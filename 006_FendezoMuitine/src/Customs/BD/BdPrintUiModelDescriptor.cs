/*
 * Builds the printer and PDF option panels of the print dialog for this document type. The print
 * arguments held in the controller's data source decide which checkboxes appear.
 * InitializePrinterDetail appends up to three separator-headed groups: the document, the
 * declaration and the other group. InitializePdfDetail adds one extra checkbox after the base PDF
 * options.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdPrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
    {
        public BdPrintUiModelDescriptor(PrintUiModelController controller) : base(controller) { }

        /// <summary>
        /// The base descriptor starts from WebKitPrint as the print destination for this document
        /// type.
        /// </summary>
        protected override GridExportType DefaultDestination => GridExportType.WebKitPrint;

        /// <summary>
        /// Every control is followed by a UiModelNextLine, so each option sits on its own row under
        /// its group separator.
        /// </summary>
        protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> descriptor)
        {
            BdDocumentPrintArgs args = controller.DataSource as BdDocumentPrintArgs;

            if (args.IsBdPartVisible)
            {
                descriptor.Add(new UiModelGroupSeparator(Lang.GetString("BendrasisDokumentas")))
                .Add("Egzempliorius:", 1).Add(controller.EgzemplioriusNoTextBox).Add(new UiModelNextLine());
                if (args.IsPrintBdVisible)
                    descriptor.Add(controller.PrintBdCheckBox).Add(new UiModelNextLine());
                if (args.IsPrintBdBisVisible)
                    descriptor.Add(controller.PrintBdBisCheckBox).Add(new UiModelNextLine());
                descriptor.Add(controller.Print2ndSideCheckBox).Add(new UiModelNextLine());
            }

            // The declaration group is skipped whenever the Vd options are visible, so in that
            // case the Vd checkboxes appear only under the other group.
            if (args.IsBdkPartVisible && !args.IsPrintVdVisible)
            {
                descriptor.Add(new UiModelGroupSeparator(Lang.GetString("BendrojiDeklaracija")));
                if (args.IsPrintBdkVisible)
                    descriptor.Add(controller.PrintBdkCheckBox).Add(new UiModelNextLine());
                if (args.IsPrintBdkBisVisible)
                    descriptor.Add(controller.PrintBdkBisCheckBox).Add(new UiModelNextLine());
                // This is the same Print2ndSideCheckBox control as in the first group, so when
                // both groups are visible it is added to the layout twice.
                descriptor.Add(controller.Print2ndSideCheckBox).Add(new UiModelNextLine());
            }

            if (args.IsOtherPartVisible)
            {
                // The separator is added whenever the other part is visible, even when
                // IsPrintVdVisible is false and no checkbox follows it.
                descriptor.Add(new UiModelGroupSeparator(Lang.GetString("Kita")));
                if (args.IsPrintVdVisible)
                {
                    descriptor.Add(controller.PrintVdCheckBox).Add(new UiModelNextLine());
                    descriptor.Add(controller.PrintVdSecondCheckBox).Add(new UiModelNextLine());
                    descriptor.Add(controller.PrintVdBisCheckBox).Add(new UiModelNextLine());
                }
            }
        }

        protected override void InitializePdfDetail(UiModelDescriptor<PrintUiModelController> descriptor)
        {
            // The base class adds the standard PDF options first, and the all-Vd checkbox is
            // placed on a new line after them.
            base.InitializePdfDetail(descriptor);
            BdDocumentPrintArgs args = controller.DataSource as BdDocumentPrintArgs;
            if (args.IsVdAllVisible)
                descriptor.Add(new UiModelNextLine()).Add(controller.PrintAllVdCheckBox);
        }
    }
}
