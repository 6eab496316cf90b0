/*
 * Lists report templates for one source row in a fixed 330 by 308 area. Each item gets its own
 * data engine and a ReportTemplateListItemController. Every controller receives the same source
 * row, so each template runs against that row.
 */
using System.Drawing;
using Fendezo.Framework.Core.Reports;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports;
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Print
{
	public class ReportTemplatesPrintUiModelListDescriptor : UiModelEntityRowListDescriptor<ReportTemplateItemCore>
	{
		private OrmEntityRowCore source;
		public ReportTemplatesPrintUiModelListDescriptor(OrmEntityRowCore src)
		{
			this.source = src;
		}
		protected override IUiModelDescriptor GetUiModelDescriptor(ReportTemplateItemCore item)
		{
			// The item row serves as the controller's data engine, and the descriptor wrapping it
			// is initialised before it is returned.
			ReportTemplateListItemController controller = new ReportTemplateListItemController(Factory, item, source);
			ReportTemplateItemUiModelDescriptor descriptor = new ReportTemplateItemUiModelDescriptor(controller);
			descriptor.Initialize(Factory);
			return descriptor;
		}

		protected override IUiModelController GetController(IOrmDataRow dataEngine)
		{
			return new ReportTemplateListItemController(Factory, dataEngine, source);
		}

		protected override IDataEngine GetDataEngine(OrmEntityRowCore item)
		{
			return new ReportTemplateItemDataEngine(FendezoApplication.EnvironmentCore, item);
		}

		public override IUiControl GetControl()
		{
			return GetControl(() =>
			{
				IUiContainer container = CreateControl();
				container.AutoSize = false;
				// Auto size is turned off so this fixed size holds.
				container.Size = new Size(330, 308);
				return container;
			});
		}
	}
}
