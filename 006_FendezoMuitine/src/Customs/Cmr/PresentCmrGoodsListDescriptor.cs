#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
#endif
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Controls.Grids;
using Fendezo.Muitine.Core.Service;
using Fendezo.Muitine.Customs.Core.CMR;
using Fendezo.Muitine.Resources.Images.PNG.Sphere;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class PresentCmrGoodsListDescriptor : UiModelDescriptor<PresentCmrGoodsListUiModelController>
	{
		public PresentCmrGoodsListDescriptor(PresentCmrGoodsListUiModelController controller) : base(controller)
		{
		}

		public PresentCmrGoodsListDescriptor() { }

		protected override void InitializeComponents()
		{
			Add(new UiModelGroupSimple(), false);
			Add(controller.GoodsList, false).Add(new UiModelNextLine(), false);
		}

		protected override IUiContainer GetPickerContainer()
		{
			var t = base.GetPickerContainer();

			return t;
		}

	}
}
