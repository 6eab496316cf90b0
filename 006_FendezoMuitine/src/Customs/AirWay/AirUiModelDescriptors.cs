/*
 * Five descriptors each lay out one part of an air waybill form: each sets a background bitmap and
 * places controls owned by the shared AirDocumentUiModelController at fixed pixel rectangles over
 * it. The controller creates and holds every control, so the descriptors only position them and
 * choose which ones get handed to the controller's SetTabStops. Every InitializeComponents
 * override calls the base first, then Adds. Any tab list is built only after that, because it is
 * read back from ControlsList, which holds only what has already been added. The goods part is the
 * only one whose layout depends on data, adding one row of boxes per goods item.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.AirWay
{
	/// <summary>
	/// Lays out the header part: waybill number boxes, three title and address groups with their
	/// paired buttons, carrier fields and accounting lines. It then gives tab order to the
	/// remaining fields.
	/// </summary>
	public class Air11UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AirDocumentUiModelController>
	{
		public Air11UiModelDecriptor(AirDocumentUiModelController controller)
			: base(controller) { }

		protected override void InitializeComponents()
		{
			// Runs before any Add so the base setup is in place before controls are placed on this
			// part.
			base.InitializeComponents();

			this.BackgroundImage = BitmapResources.airw_11;

			// The three number boxes sit side by side on one 21 px row: x 2–48, 53–99 and 103–263.
			this.Add(this.controller.AirNr1TextBox, new Rectangle(2, 0, 46, 21));
			this.Add(this.controller.AirNr2TextBox, new Rectangle(53, 0, 46, 21));
			this.Add(this.controller.AirNr3TextBox, new Rectangle(103, 0, 160, 21));

			// Each title and address group stacks four 21 px boxes with no gap between them; for
			// this group y runs 43, 64, 85, 106.
			this.Add(this.controller.AwiPavControls.Title1TextBox, new Rectangle(491, 43, 277, 21));
			this.Add(this.controller.AwiPavControls.Title2TextBox, new Rectangle(491, 64, 277, 21));
			this.Add(this.controller.AwiPavControls.Address1TextBox, new Rectangle(491, 85, 277, 21));
			this.Add(this.controller.AwiPavControls.Address2TextBox, new Rectangle(491, 106, 277, 21));

			this.Add(this.controller.SntPavControls.Title1TextBox, new Rectangle(3, 60, 372, 21));
			this.Add(this.controller.SntPavControls.Title2TextBox, new Rectangle(3, 81, 372, 21));
			this.Add(this.controller.SntPavControls.Address1TextBox, new Rectangle(3, 102, 372, 21));
			this.Add(this.controller.SntPavControls.Address2TextBox, new Rectangle(3, 123, 372, 21));

			this.Add(this.controller.OrgPavControls.Title1TextBox, new Rectangle(3, 184, 372, 21));
			this.Add(this.controller.OrgPavControls.Title2TextBox, new Rectangle(3, 205, 372, 21));
			this.Add(this.controller.OrgPavControls.Address1TextBox, new Rectangle(3, 226, 372, 21));
			this.Add(this.controller.OrgPavControls.Address2TextBox, new Rectangle(3, 247, 372, 21));


			// The carrier code and serial boxes at y 352 share one row, split at x 168–173. Both
			// are later kept out of the tab list.
			this.Add(this.controller.VezPav1TextBox, new Rectangle(3, 290, 372, 21));
			this.Add(this.controller.VezPav2TextBox, new Rectangle(3, 311, 372, 21));

			this.Add(this.controller.VezAkodTextBox, new Rectangle(3, 352, 165, 21));
			this.Add(this.controller.VezSnumTextBox, new Rectangle(173, 352, 202, 21));

			this.Add(this.controller.IsvUostTextBox, new Rectangle(3, 386, 372, 21));

			// Five accounting lines fill the right column from y 290 to 374, 21 px apart. They sit
			// beside the carrier rows on the left.
			this.Add(this.controller.AccInf1TextBox, new Rectangle(380, 290, 388, 21));
			this.Add(this.controller.AccInf2TextBox, new Rectangle(380, 311, 388, 21));
			this.Add(this.controller.AccInf3TextBox, new Rectangle(380, 332, 388, 21));
			this.Add(this.controller.AccInf4TextBox, new Rectangle(380, 353, 388, 21));
			this.Add(this.controller.AccInf5TextBox, new Rectangle(380, 374, 388, 21));

			this.Add(this.controller.GavSnumTextBox, new Rectangle(182, 160, 186, 21));
			this.Add(this.controller.SntSnumTextBox, new Rectangle(182, 36, 186, 21));

			// Each group's two 17 px buttons touch, with the second starting where the first ends
			// (492 + 17 = 509). They sit just above that group's first text box.
			this.Add(this.controller.AwiPavControls.LtButton, new Rectangle(492, 24, 17, 17));
			this.Add(this.controller.AwiPavControls.UzButton, new Rectangle(509, 24, 17, 17));

			this.Add(this.controller.SntPavControls.LtButton, new Rectangle(6, 39, 17, 17));
			this.Add(this.controller.SntPavControls.UzButton, new Rectangle(23, 39, 17, 17));

			this.Add(this.controller.OrgPavControls.LtButton, new Rectangle(6, 163, 17, 17));
			this.Add(this.controller.OrgPavControls.UzButton, new Rectangle(23, 163, 17, 17));

			// Copies every control added above, so the tab list follows the order of the Add
			// calls, minus the ones excluded next.
			var documentControls = this.ControlsList.Cast<IUiControl>().ToList();
			// A new array is built for each item tested. Whatever is in it is dropped from the tab
			// list: the number boxes, all six buttons, and the carrier code, serial and port
			// boxes.
			documentControls.RemoveAll(item => new IUiControl[] {
				this.controller.AirNr1TextBox,
				this.controller.AirNr2TextBox,
				this.controller.AirNr3TextBox,
				this.controller.AwiPavControls.LtButton,
				this.controller.AwiPavControls.UzButton,
				this.controller.SntPavControls.LtButton,
				this.controller.SntPavControls.UzButton,
				this.controller.OrgPavControls.LtButton,
				this.controller.OrgPavControls.UzButton,
				this.controller.VezAkodTextBox,
				this.controller.VezSnumTextBox,
				this.controller.IsvUostTextBox,
				}.Contains(item));

			// GavSnumTextBox is still in the list passed here; it is only excluded by the
			// assignment that follows.
			this.controller.SetTabStops(documentControls);

			// Comes after SetTabStops, so this assignment is the last one made to this box's
			// TabStop.
			this.controller.GavSnumTextBox.TabStop = false;
		}	
	}

	/// <summary>
	/// Lays out the routing, currency, charge-code, value and handling part. Only the four handling
	/// lines are passed for tab order.
	/// </summary>
	public class Air12UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AirDocumentUiModelController>
	{
		public Air12UiModelDecriptor(AirDocumentUiModelController controller)
			: base(controller) { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			this.BackgroundImage = BitmapResources.airw_12;

			this.Add(this.controller.IsvTo1TextBox, new Rectangle(3, 14, 39, 21));
			this.Add(this.controller.PirmVezTextBox, new Rectangle(47, 14, 172, 21));
			this.Add(this.controller.IsvTo2TextBox, new Rectangle(224, 14, 39, 21));			
			this.Add(this.controller.IsvBy2TextBox, new Rectangle(267, 14, 31, 21));			
			this.Add(this.controller.IsvTo3TextBox, new Rectangle(302, 14, 39, 21));			
			this.Add(this.controller.IsvBy3TextBox, new Rectangle(345, 14, 31, 21));
			this.Add(this.controller.PaskUosTextBox, new Rectangle(4, 47, 163, 21));
			this.Add(this.controller.FlDt1TextBox, new Rectangle(173, 47, 98, 21));
			this.Add(this.controller.FlDt2TextBox, new Rectangle(276, 48, 99, 21));
			// The currency, charges code and four check boxes are narrower than the other fields
			// and sit a few pixels lower, at y 18 for most.
			this.Add(this.controller.ValKodTextBox, new Rectangle(379, 14, 38, 19));
			this.Add(this.controller.ChgsKodTextBox, new Rectangle(419, 18, 25, 15));
			this.Add(this.controller.Chk011CheckBox, new Rectangle(445, 18, 10, 17));
			this.Add(this.controller.Chk012CheckBox, new Rectangle(467, 18, 10, 17));
			this.Add(this.controller.Chk021CheckBox, new Rectangle(491, 18, 10, 17));
			this.Add(this.controller.Chk022CheckBox, new Rectangle(513, 18, 10, 17));
			this.Add(this.controller.CarrValTextBox, new Rectangle(535, 14, 115, 21));
			this.Add(this.controller.CustValTextBox, new Rectangle(655, 14, 113, 21));
			this.Add(this.controller.DraudimTextBox, new Rectangle(380, 48, 112, 21));

			// Four handling lines stack 21 px apart at x 102, each 547 px wide.
			this.Add(this.controller.HndInf1TextBox, new Rectangle(102, 74, 547, 21));
			this.Add(this.controller.HndInf2TextBox, new Rectangle(102, 95, 547, 21));
			this.Add(this.controller.HndInf3TextBox, new Rectangle(102, 116, 547, 21));
			this.Add(this.controller.HndInf4TextBox, new Rectangle(102, 137, 547, 21));

			this.Add(this.controller.HndSciTextBox, new Rectangle(655, 138, 113, 21));

			// Only these four boxes are handed to SetTabStops. The other fields on this part are
			// left out of that call.
			this.controller.SetTabStops(new List<IUiControl>() {
				this.controller.HndInf1TextBox,
				this.controller.HndInf2TextBox, 
				this.controller.HndInf3TextBox, 
				this.controller.HndInf4TextBox
			});
		}
		
	}


	// KROVINIAI

	public class Air20UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AirDocumentUiModelController>
	{ 
		/// <summary>
		/// Lays out the goods table: one row of boxes per goods item, then a totals row and tab
		/// order over the goods cells.
		/// </summary>
		public Air20UiModelDecriptor(AirDocumentUiModelController controller)
			: base(controller) { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			this.BackgroundImage = BitmapResources.airw_20;

			// Vertical shift of the current row. It grows by 21 per goods item, so row n starts at
			// y 43 + 21·n.
			int rowOffset = 0;

			// Row count follows the data source, so the controls added here depend on how many
			// goods items exist when this runs.
			foreach (var good in this.controller.DataSource.Goods)
			{
				// The width argument matches the rectangle width, here 41 for the integer box.
				this.Add(this.controller.GetGoodsIntegerBox(good.Vt_Nr.Vt_Nr, 41), new Rectangle(2, 43 + rowOffset, 41, 20));

				this.Add(this.controller.GetGoodsNumberBox(good.BSvoris.BSvoris, 10, 73), new Rectangle(44, 43 + rowOffset, 73, 20));

				// These two document boxes are 12 and 13 px wide, but both get 10 as the second
				// argument.
				this.Add(this.controller.GetDocumentTextBox(good.MtVnt.MtVnt, 10), new Rectangle(120, 43 + rowOffset, 12, 20));
				this.Add(this.controller.GetDocumentTextBox(good.MTipas.MTipas, 10), new Rectangle(135, 43 + rowOffset, 13, 20));

				this.Add(this.controller.GetGoodsTextBox(good.PrNr.PrNr, 52), new Rectangle(150, 43 + rowOffset, 52, 20));
				
				this.Add(this.controller.GetGoodsTextBox(good.MSvoris.MSvoris, 86), new Rectangle(206, 43 + rowOffset, 86, 20));

				this.Add(this.controller.GetGoodsTextBox(good.Tarifas.Tarifas, 71), new Rectangle(296, 43 + rowOffset, 71, 20));

				this.Add(this.controller.GetGoodsVisoTextBox(good.Viso.Viso, 110), new Rectangle(372, 43 + rowOffset, 110, 20));
			
				this.Add(this.controller.GetGoodsTextBox(good.PraPras.PraPras, 280), new Rectangle(489, 43 + rowOffset, 280, 20));

				// Rows are 20 px tall at a 21 px pitch. The third item (n = 2) lands at y 43 + 42
				// = 85.
				rowOffset += 21;
			}

			// The totals row is at a fixed y of 267, whatever the number of goods rows above it.
			this.Add(this.controller.PiecesTextBox, new Rectangle(1, 267, 42, 21));
			this.Add(this.controller.GrossTextBox, new Rectangle(44, 267, 74, 21));
			this.Add(this.controller.TotalTextBox, new Rectangle(372, 267, 110, 21));

			// The tab list is every goods cell in row order, left to right. Only the three total
			// boxes are removed.
			var documentControls = this.ControlsList.Cast<IUiControl>().ToList();
			documentControls.RemoveAll(item => new IUiControl[] {
				this.controller.PiecesTextBox,
				this.controller.GrossTextBox,
				this.controller.TotalTextBox
				}.Contains(item));

			this.controller.SetTabStops(documentControls);
		}
	}
	

	/// <summary>
	/// Lays out two parallel columns of amounts and a rate and currency row. It makes no
	/// SetTabStops call.
	/// </summary>
	public class Air31UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AirDocumentUiModelController>
	{
		public Air31UiModelDecriptor(AirDocumentUiModelController controller)
			: base(controller) { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			this.BackgroundImage = BitmapResources.airw_31;

			// The Pre boxes are on the left and the Col boxes on the right, pairing row by row
			// about 34 px apart.
			this.Add(this.controller.PreWeiTextBox, new Rectangle(16, 14, 115, 20));
			this.Add(this.controller.ColWeiTextBox, new Rectangle(151, 14, 115, 20));

			this.Add(this.controller.PreValTextBox, new Rectangle(5, 48, 126, 20));
			this.Add(this.controller.ColValTextBox, new Rectangle(140, 48, 126, 20));
			this.Add(this.controller.PreTaxTextBox, new Rectangle(5, 83, 126, 20));
			this.Add(this.controller.ColTaxTextBox, new Rectangle(140, 83, 126, 20));
			this.Add(this.controller.PreTageTextBox, new Rectangle(5, 117, 126, 20));
			this.Add(this.controller.ColTageTextBox, new Rectangle(140, 117, 126, 20));
			this.Add(this.controller.PreTcarTextBox, new Rectangle(5, 151, 126, 20));
			this.Add(this.controller.ColTcarTextBox, new Rectangle(140, 151, 126, 20));
			this.Add(this.controller.PreTextBox, new Rectangle(5, 183, 126, 20));
			this.Add(this.controller.ColTextBox, new Rectangle(140, 183, 126, 20));
			// The totals row is slightly wider than the rows above, starting at x 1 and 136
			// instead of 5 and 140.
			this.Add(this.controller.TotPrecTextBox, new Rectangle(1, 220, 131, 20));
			this.Add(this.controller.TotColTextBox, new Rectangle(136, 220, 132, 20));

			this.Add(this.controller.CconRatTextBox, new Rectangle(5, 254, 126, 20));
			this.Add(this.controller.CccdcurTextBox, new Rectangle(140, 254, 126, 20));
			// Only the right column has a box at y 288; the left is left empty on this row.
			this.Add(this.controller.ChadestTextBox, new Rectangle(140, 288, 126, 20));
		}
	}


	/// <summary>
	/// Lays out the other-charges lines, the shipper and carrier signature row, and a charges
	/// total. The signature row is excluded from tab order.
	/// </summary>
	public class Air32UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AirDocumentUiModelController>
	{
		public Air32UiModelDecriptor(AirDocumentUiModelController controller)
			: base(controller) { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			this.BackgroundImage = BitmapResources.airw_32;

			// Four other-charges lines stack 21 px apart at x 90, each 388 px wide.
			this.Add(this.controller.OthCha1TextBox, new Rectangle(90, 14, 388, 21));
			this.Add(this.controller.OthCha2TextBox, new Rectangle(90, 35, 388, 21));
			this.Add(this.controller.OthCha3TextBox, new Rectangle(90, 56, 388, 21));
			this.Add(this.controller.OthCha4TextBox, new Rectangle(90, 77, 388, 21));

			this.Add(this.controller.SigShipTextBox, new Rectangle(32, 169, 477, 21));

			this.Add(this.controller.DtCarrTextBox, new Rectangle(11, 236, 81, 21));
			this.Add(this.controller.PlCarrTextBox, new Rectangle(133, 236, 127, 21));
			// The carrier signature starts at 260, where the place box that runs from 133 ends.
			this.Add(this.controller.SigCarrTextBox, new Rectangle(260, 236, 233, 21));

			this.Add(this.controller.TotClchTextBox, new Rectangle(5, 288, 126, 21));

			// The tab list keeps the four other-charges lines and TotClchTextBox. It drops the
			// shipper signature and the carrier date, place and signature boxes.
			var tabControls = this.ControlsList.Cast<IUiControl>().ToList();
			tabControls.RemoveAll(item => new IUiControl[] {
				this.controller.SigShipTextBox,
				this.controller.DtCarrTextBox,
				this.controller.PlCarrTextBox,
				this.controller.SigCarrTextBox
				}.Contains(item));

			// Receives the remaining controls in the order they were added.
			this.controller.SetTabStops(tabControls);
		}
	}
}
