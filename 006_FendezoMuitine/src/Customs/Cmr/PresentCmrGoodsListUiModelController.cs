#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
using Fendezo.Customs.Managers.Document;
#endif
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class PresentCmrGoodsListUiModelController : MuitineDocumentUiModelController<CmrDocument>
	{
		private Lazy<IUiControl> goodsList;

		public PresentCmrGoodsListUiModelController()
		{

		}

		public PresentCmrGoodsListUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource) { }

		public IUiControl GoodsList { get { return goodsList.Value; } }


		protected override void InitializeControls()
		{
			base.InitializeControls();
			goodsList = new Lazy<IUiControl>(() =>
			{
				PresentCmrGoodsListUiModelListDescriptor descriptor = new PresentCmrGoodsListUiModelListDescriptor(dataSource.AllGoods);
				descriptor.Initialize(Factory);
				IUiControl listas = descriptor.GetControl();
				listas.UiDockStyle = UiDockStyle.Fill;
				listas.Size = new Size(500, 200);
				return listas;
			});
		}

	}
}
