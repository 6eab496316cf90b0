/*
 * Places the fields of BIS part 11 on its background image at fixed pixel rectangles. The set of
 * fields and their tab stops depend on the document kind. The visibility of DmEgzSar depends on
 * the header.
 */
using Fendezo.Muitine.Resources;
using System.Drawing;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
	public class Bis11UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
	{
		public Bis11UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			this.BackgroundImage = BitmapResources.Prk11;

			// Air documents still show these three fields but take them out of the tab order.
			if (controller.DataSource.Bd.DocumentKind == MuitineDocumentType.Air) 
			{
				controller.D311vt.TabStop = false;
				controller.D311kn.TabStop = false;
				controller.D321.TabStop = false;
			}

			Add(controller.D311vs, new Rectangle(64, 12, 62, 21));
			Add(controller.D311r, new Rectangle(128, 12, 40, 21));
			Add(controller.D311vs2, new Rectangle(174, 12, 59, 21));
			Add(controller.D311r2, new Rectangle(235, 12, 40, 21));
			Add(controller.D311ra, new Rectangle(277, 12, 146, 21));
			Add(controller.D311sar, new Rectangle(410, 35, 59, 19));
			Add(controller.D311vt, new Rectangle(45, 32, 375, 19));
			Add(controller.D311kn, new Rectangle(45, 51, 430, 19));

			Add(controller.D312p1Eil3, new Rectangle(45, 70, 420, 16));			
			Add(controller.D312p2Eil3, new Rectangle(45, 86, 420, 16));
			Add(controller.D312p3Eil3, new Rectangle(45, 102, 420, 16));
			Add(controller.D312sar, new Rectangle(370, 135, 100, 14));
			
			Add(controller.ImportButton, new Rectangle(1, 78, 33, 18));

			// For documents other than Post, the D313 fields and DmEgzSar are placed. Post
			// documents get none of them, and D312sar is taken out of the tab order instead.
			if (controller.DataSource.Bd.DocumentKind != MuitineDocumentType.Post)
			{ 
				Add(controller.D313vp, new Rectangle(45, 118, 352, 18));
				Add(controller.D313k, new Rectangle(85, 133, 120, 20));
				Add(controller.D313MatVnt, new Rectangle(215, 133, 55, 20));

				Add(controller.DmEgzSar, new Rectangle(413, 116, 56, 15));
				controller.DmEgzSar.TabStop = false;		
			}
            else
            {
				controller.D312sar.TabStop = false;

			}

			Add(controller.D321, new Rectangle(425, 12, 29, 21));
			
			controller.ImportButton.TabStop = false;			

			// DmEgzSar is shown only when D001 is "EK" and D005 is false. This runs for every
			// document kind, including Post, where the control was not added.
			if ((string)controller.DataSource.Bd.Header.D001 == "EK" && !(bool)controller.DataSource.Bd.Header.D005)
				controller.DmEgzSar.Visible = true;
			else
				controller.DmEgzSar.Visible = false;

		}

	}
}
