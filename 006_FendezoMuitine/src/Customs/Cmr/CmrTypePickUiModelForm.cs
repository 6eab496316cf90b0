#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
using Fendezo.Customs.Managers.Document;
#endif
using Fendezo.Klevas;
using System.Threading.Tasks;
using System.Drawing.Printing;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class CmrTypePickUiModelForm : MuitineEditForm
	{
		public CmrTypePickUiModelForm() : base(controller => new CmrTypePickUiModelDescriptor(controller as CmrDocumentUiModelController))
		{
			UiFormStyle = UiFormStyle.Dialog;
			Text = Lang.GetString("CmrBlank");
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource) => new CmrDocumentUiModelController(factory, dataSource as CmrDocument) { IsEditMode = true };

		protected override IUiContainer GetCommandsContainer()
		{
			IUiContainer t = base.GetCommandsContainer();
			if (AcceptButton != null) AcceptButton.Text = Lang.GetString("Testi");
			
			return t;
		}
		
		protected override async Task AcceptAction()
		{
			await Task.CompletedTask;
		}
	}
}
