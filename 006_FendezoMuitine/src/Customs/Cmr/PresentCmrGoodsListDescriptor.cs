#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
#endif
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;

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
