/*
 * Lays out the print dialog body: a data source with only reports gets the template list, any
 * other gets the page frame, each in a resizable group.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Print
{
	public class PrintUiModelDescriptor : UiModelDescriptor<PrintUiModelController>
	{
		public PrintUiModelDescriptor(PrintUiModelController controller) : base(controller) {}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			if (controller.DataSource.HasOnlyReports)
				Add(new UiModelGroupCustom(controller.TemplatePrintList) { Resizable = true }, false);
			else
				Add(new UiModelGroupCustom(controller.PageFrame) { Resizable = true }, false);
		}
	}

}
