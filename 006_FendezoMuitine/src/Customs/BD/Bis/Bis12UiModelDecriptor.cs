/*
 * Places the fields of BIS part 12 on its background image. Each code field is followed by an
 * 8-pixel link control starting at its right edge; for example, D33 spans x 1 to 83 and D33Link
 * starts at 83.
 */
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
	public class Bis12UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
	{
		public Bis12UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			this.BackgroundImage = BitmapResources.Prk12;
			Add(controller.D33, new System.Drawing.Rectangle(1, 13, 82, 21));
			Add(controller.D33Link, new System.Drawing.Rectangle(83, 17, 8, 13));
			// The caption's x position depends on the header: 240 when D001 is "TR", otherwise
			// 150.
			Add(controller.D33sCaption, new System.Drawing.Rectangle(controller.BD.Header.D001.Value == "TR" ? 240 : 150, 1, 10, 10));
			Add(controller.D33s, new System.Drawing.Rectangle(281, 1, 13, 18));

			Add(controller.D332, new System.Drawing.Rectangle(92, 13, 25, 21));
			Add(controller.D332Link, new System.Drawing.Rectangle(117, 17, 8, 13));
			Add(controller.D333, new System.Drawing.Rectangle(126, 13, 43, 21));
			Add(controller.D333Link, new System.Drawing.Rectangle(169, 17, 8, 13));
			Add(controller.D334, new System.Drawing.Rectangle(178, 13, 43, 21));
			Add(controller.D334Link, new System.Drawing.Rectangle(221, 17, 8, 13));
			Add(controller.D335, new System.Drawing.Rectangle(230, 13, 51, 21));
			Add(controller.LitarLink, new System.Drawing.Rectangle(85, 1, 10, 10));
			Add(controller.TaricLink, new System.Drawing.Rectangle(119, 1, 10, 10));
		}
	}
}
