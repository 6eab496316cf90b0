/*
 * Lays out the circulation report dialog from the controller's controls. It places a titled
 * interval row holding the two date boxes with their labels, then an empty group, then a titled
 * section with the output file picker and the open-file checkbox.
 */
using Fendezo.Klevas;

using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Warehouse
{
	public class CirculationPdfReportUiModelDescriptor
			: UiModelDescriptor<CirculationPdfReportUiModelController>
	{
		public CirculationPdfReportUiModelDescriptor(CirculationPdfReportUiModelController controller) : base(controller)
		{

		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			Add(new UiModelGradientGroupSeparator(Lang.GetString("ReportInterval")), false);
			Add(Lang.GetString("DataNuo") + ":", 1, false)
				.Add(controller.DateFromTextBox, false)
				.Add(Lang.GetString("Until"), 1, false)
				.Add(controller.DateToTextBox, false);
			Add(new UiModelGroupSimple(), false);
			Add(new UiModelGradientGroupSeparator(Lang.GetString("ResultXmlFile")), false);
			Add(controller.OutputFileNamePicker, false)
				.Add(new UiModelNextLine(), false);
			Add(controller.OpenCreatedFileCheckbox, false);
		}
	}
}
