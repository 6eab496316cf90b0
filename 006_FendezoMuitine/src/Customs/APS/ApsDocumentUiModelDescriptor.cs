/*
 * Lays out the APS document screen as five part descriptors that share one controller. After the
 * base components are initialized, the parts are stacked in a single column at x 0, with top
 * offsets 0, 100, 296, 452 and 859 in order.
 */
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.APS.Descriptors;

namespace Fendezo.Muitine.Customs.APS
{
	public class ApsDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<ApsDocumentUiModelController>
	{
		public ApsDocumentUiModelDescriptor(ApsDocumentUiModelController controller) : base(controller) { }

		public ApsDocumentUiModelDescriptor() { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			Add(new Part1UiModelDescriptor(controller), new Point(0, 0));
			Add(new Part2UiModelDescriptor(controller), new Point(0, 100));
			Add(new Part3UiModelDescriptor(controller), new Point(0, 296));
			Add(new Part4UiModelDescriptor(controller), new Point(0, 452));
			Add(new Part5UiModelDescriptor(controller), new Point(0, 859));
		}
	}
}
