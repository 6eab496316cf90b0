#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
#endif
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using System.Text;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class CmrTypePickUiModelDescriptor : UiModelDescriptor<CmrDocumentUiModelController>
	{
		public CmrTypePickUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			Add(controller.GetDocumentCaption(Lang.GetString("PickBlankForDataFilling"), 9, 383), false).Add(new UiModelNextLine(), false);
			Add(controller.CmrTypePicker, false).Add(new UiModelGroupSimple(), false);
			Add(controller.KlaustiBlankoCheckBox, false);
			Add(new UiModelGroupSeparator(), false);
			Add(controller.PastabaLabel1, false).Add(new UiModelNextLine(), false);
			Add(controller.PastabaLabel2, false).Add(new UiModelNextLine(), false);
			Add(controller.PastabaLabel3, false).Add(new UiModelNextLine(), false);
		}
	}
}
