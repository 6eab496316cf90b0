/*
 * Lays out a print dialog body that holds only the controller's template print list.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Print
{
	public class TemplatesPrintUiModelDescriptor : UiModelDescriptor<PrintUiModelController>
	{
		public TemplatesPrintUiModelDescriptor(PrintUiModelController controller) : base(controller) { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			
			Add(controller.TemplatePrintList, false);
		}
	}

}
