/*
 * Defines the print settings panel and the print form for this document type. The descriptor makes
 * the printer the default destination and adds two checkboxes for the first and second sides, each
 * on its own line. The form gets its controller from the shared UI factory and the given print
 * arguments.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.Tir.Print
{
	public class TirPrintUiModelDescriptor : MuitineDocumentPrintUiModelDescriptor
	{
		public TirPrintUiModelDescriptor(PrintUiModelController controller) : base(controller)
		{ }

		protected override GridExportType DefaultDestination => GridExportType.Printer;

		protected override void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> descriptor)
		{
			// The group comes first, so both side checkboxes fall inside it, and each checkbox is
			// followed by a line break.
			descriptor
				.Add(new UiModelGroupSimple())
				.Add(controller.Print1stSideCheckBox)
				.Add(new UiModelNextLine())
				.Add(controller.Print2ndSideCheckBox)
				.Add(new UiModelNextLine());

		}

	}

	public class TirPrintUiModelForm : PrintUiModelFormBase
	{
		public TirPrintUiModelForm(TirDocument document, TirDocumentPrintArgs args)
		{
			// The controller is built only from the shared factory and the print arguments.
			Controller = GetController(
				Klevas.Core.Application.UiSystem.Instance.Factory,
				args
				);
		}
	}
}
