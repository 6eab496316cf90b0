/*
 * Runs the print dialog for a document's print arguments and remembers the user's choices between
 * openings. GetController captures the args and wraps them in an edit-mode controller, and
 * Initialize creates one environment parameter per saved option. GetControl then copies the saved
 * values into the args before they are edited. Accepting reduces the output to Printer or Pdf and
 * stores that choice, and closing the form writes the args back into the parameters. Option
 * copying in either direction happens only for BdDocumentPrintArgs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Print
{
	public class PrintUiModelFormBase : UiModelDataForm
	{
		/// <summary>
		/// Set in GetController; it is null when the data source is not a DocumentPrintArgsBase,
		/// and then no options are loaded or saved.
		/// </summary>
		private DocumentPrintArgsBase dataSourceArgs;
		private MuitineEnvironmentParameter<int> copyToPrint;
		private MuitineEnvironmentParameter<string> destination { get; set; }
		private MuitineEnvironmentParameter<string> copy;
		private MuitineEnvironmentParameter<bool> printVd;
		private MuitineEnvironmentParameter<bool> printBd;
		private MuitineEnvironmentParameter<bool> printBdBis;
		private MuitineEnvironmentParameter<bool> isVdAllVisible;
		private MuitineEnvironmentParameter<bool> isPrintBdBisVisible;
		private MuitineEnvironmentParameter<bool> isPrintTaxesVisible;
		private MuitineEnvironmentParameter<bool> isBdPartVisible;
		private MuitineEnvironmentParameter<string> printer;
		private MuitineEnvironmentParameter<bool> isPrintBdVisible;
		private MuitineEnvironmentParameter<bool> print2ndSide;
		private MuitineEnvironmentParameter<bool> isBdkPartVisible;
		/// <summary>
		/// Filled from the saved destination on open, from the chosen one on accept and from the
		/// args on close.
		/// </summary>
		private bool sendToPrinter = false;

		public PrintUiModelFormBase()
		{
			Text = Lang.GetString("Printing");
			UiFormStyle = UiFormStyle.Normal;
			CloseOnEscape = true;
		}

		public override void Initialize(Factory factory)
		{
			base.Initialize(factory);

			Initialize(Controller, true);

			// Starting value for the saved copy number: the identity of the first
			// EgzemplioriusList entry. It stays empty when the args are missing or the list is
			// empty, and becomes null when the first entry is null.
			var printBdBisExists = "";

			// With null args the lifted comparison of null with 0 is false, so the indexer below
			// is not reached.
			if(dataSourceArgs?.EgzemplioriusList.Count() > 0)
				printBdBisExists = dataSourceArgs?.EgzemplioriusList[0]?.Identity.ToString();

			// Every option is stored in the environment under its key plus this class's fixed
			// name, so forms derived from this one share the same saved values.
			copyToPrint = new MuitineEnvironmentParameter<int>(MuitineApplication.Environment, "copyToPrint", 1, "", nameof(PrintUiModelFormBase));
			copy = new MuitineEnvironmentParameter<string>(MuitineApplication.Environment, "egzempliorius", printBdBisExists, "", nameof(PrintUiModelFormBase));
			printVd = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "PrintVd", true, "", nameof(PrintUiModelFormBase));
			printBd = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "printBd", true, "", nameof(PrintUiModelFormBase));
			isVdAllVisible = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "isVdAllVisible", false, "", nameof(PrintUiModelFormBase));
			isPrintBdBisVisible = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "isPrintBdBisVisible", false, "", nameof(PrintUiModelFormBase));
			isPrintTaxesVisible = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "isPrintTaxesVisible", false, "", nameof(PrintUiModelFormBase));
			isBdPartVisible = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "isBdPartVisible", false, "", nameof(PrintUiModelFormBase));
			printer = new MuitineEnvironmentParameter<string>(MuitineApplication.Environment, "printer", "Pagrindinis operac.sistemos spausdintuvas", "", nameof(PrintUiModelFormBase));
			printBdBis = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "printBdBis", true, "", nameof(PrintUiModelFormBase));
			isPrintBdVisible = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "isPrintBdVisible", false, "", nameof(PrintUiModelFormBase));
			print2ndSide = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "print2ndSide", false, "", nameof(PrintUiModelFormBase));
			isBdkPartVisible = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "isBdkPartVisible", false, "", nameof(PrintUiModelFormBase));
			// Holds the text Printer or PrintPreview; AcceptAction writes it and
			// CopyFromParameters maps it back to a GridExportType.
			destination = new MuitineEnvironmentParameter<string>(MuitineApplication.Environment, "Destination", "PrintPreview", "", nameof(PrintUiModelFormBase));
		}

		public override void OnFormClosed(object sender, EventArgs args)
		{
			base.OnFormClosed(sender, args);

			// Saving runs on every close, with no check of how the form was closed.
			CopyToParameters();
		}

		/// <summary>
		/// Copies the BD args back into the saved parameters; the destination is not stored here,
		/// only in AcceptAction.
		/// </summary>
		private void CopyToParameters()
		{
	
			if (dataSourceArgs is BdDocumentPrintArgs ba)
			{
				copyToPrint.Value = ba.CopiesToPrint;
				copy.Value = ba.EgzemplioriusNo;
				printVd.Value = ba.PrintVd;
				isBdkPartVisible.Value = ba.PrintBdk;
				print2ndSide.Value = ba.Print2ndSide;
				// IsBdPartVisible and IsVdAllVisible are saved but not restored: the args and the BD's
				// print form set them by the declaration.
				isPrintBdVisible.Value = ba.IsBdPartVisible;
				printBd.Value = ba.PrintBd;
				printBdBis.Value = ba.PrintBdBis;
				isVdAllVisible.Value = ba.IsVdAllVisible;
				isPrintBdBisVisible.Value = ba.IsPrintBdBisVisible;
				isPrintTaxesVisible.Value = ba.IsPrintTaxesVisible;
				printer.Value = ba.Printer;
				sendToPrinter = ba.Destination == GridExportType.Printer;
			}
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			// The as-cast leaves dataSourceArgs null for any other row type, and the controller is
			// then built with null args.
			dataSourceArgs = dataSource as DocumentPrintArgsBase;
			
			return  new PrintUiModelController(factory, dataSourceArgs) { IsEditMode = true };
		}

		public override void OnAfterFormLoad()
		{
			base.OnAfterFormLoad();
		}

		protected override async Task AcceptAction()
		{
			var controller = Controller as PrintUiModelController;

			// The output the user chose in the dialog decides, and is saved for the next opening.
			sendToPrinter = controller.DataSource.Destination == GridExportType.Printer;
			// Any GridExportType other than Printer is turned into Pdf and saved as PrintPreview.
			if (sendToPrinter)
			{
				controller.DataSource.Destination = GridExportType.Printer;
				destination.Value = "Printer";
			}
			else
			{
				controller.DataSource.Destination = GridExportType.Pdf;
				destination.Value = "PrintPreview";
			}

			// The args are reduced to Printer or Pdf before base acceptance runs, so that step
			// sees only those two values.
			await base.AcceptAction();
		}

		protected override IUiContainer GetCommandsContainer()
		{
			IUiInputContainer container = Factory.UserInterface.Containers.InputContainer;
			container.UiDockStyle = UiDockStyle.None;
			container.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
			// A zero-size, undocked container keeps the command area from taking space in the
			// layout.
			container.Size = new Size(0, 0);
			return container;
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			PrintUiModelDescriptor descriptor = new PrintUiModelDescriptor(Controller as PrintUiModelController);
			descriptor.Initialize(Factory);
			return descriptor;
		}

		/// <summary>
		/// Pushes saved options into BD args; a saved destination other than the exact text
		/// Printer, such as PrintPreview, yields Pdf.
		/// </summary>
		private void CopyFromParameters()
		{
			if (dataSourceArgs is BdDocumentPrintArgs ba)
			{
				ba.CopiesToPrint = copyToPrint.Value;
				ba.EgzemplioriusNo = copy.Value;
				ba.PrintVd = printVd.Value;
				ba.PrintBd = printBd.Value;
				ba.PrintBdBis = printBdBis.Value;
				ba.IsPrintTaxesVisible = isPrintTaxesVisible.Value;
				ba.Printer = printer.Value;
				ba.Print2ndSide = print2ndSide.Value;
				ba.PrintBdk = isBdkPartVisible.Value;
				sendToPrinter = destination.Value == "Printer";
				ba.Destination = sendToPrinter ? GridExportType.Printer : GridExportType.Pdf;
			}
		}

		public override IUiControl GetControl()
		{
			IUiControl control = base.GetControl();
			control.MinimumSize = new Size(430, 500);
			// Needs the parameter fields created in Initialize; before that, this copy would
			// dereference null fields when the args are BdDocumentPrintArgs.
			CopyFromParameters();
			return control;
		}
	}
}
