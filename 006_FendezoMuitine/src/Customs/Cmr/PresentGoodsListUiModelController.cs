#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
using Fendezo.Customs.Managers.Document;
#endif
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class PresentGoodsListUiModelController : MuitineDocumentUiModelController<BDDocument>
	{
		private Lazy<IUiControl> goodsList;
		private Lazy<IUiControl> warningTextbox;

		public PresentGoodsListUiModelController()
		{

		}

		public PresentGoodsListUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource) { }

		public IUiControl GoodsList { get { return goodsList.Value; } }
		public IUiControl WarningTextbox { get { return warningTextbox.Value; } }

		protected override void InitializeControls()
		{
			base.InitializeControls();
			goodsList = new Lazy<IUiControl>(() =>
			{
				PresentGoodsListUiModelListDescriptor descriptor = new PresentGoodsListUiModelListDescriptor(dataSource.Goods);
				descriptor.Initialize(Factory);
				IUiControl listas = descriptor.GetControl();
				listas.Size = new Size(850, 350);
				listas.Resizable = true;
				descriptor.EnableMultipleRowsSelection = true;
				return listas;
			});

			warningTextbox = new Lazy<IUiControl>(() =>
			{
				IUiBindableControl control = null;
				control = Factory.UserInterface.TextBoxes.MultilineLabel;
				control.Text = Lang.GetString("CmrGoodsChooseWarning", MuitineApplication.Environment.CustomsModule.CMR_PrSarKaiVirsSk.Value);
				control.Resizable = true;
				return control;
			});

		}
	}
}
