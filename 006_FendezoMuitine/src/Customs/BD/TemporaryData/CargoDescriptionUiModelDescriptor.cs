/*
 * Lays out the cargo description edit form by placing the controller's controls and freshly made
 * labels at fixed pixel rectangles. Reading each controller property here is what creates the
 * lazily built control, so the controller's InitializeControls must already have run. The left
 * part holds the series number, three description lines, and the place count with the packing
 * type. A right-hand column, with labels at x 304 and fields at x 405, holds gross mass, departure
 * country and service mark.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
	using System.Drawing;

	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Muitine.Core.Document;

	public class CargoDescriptionUiModelDescriptor : MuitineDocumentUiModelDescriptor<CargoDescriptionUiModelController>
	{
		public CargoDescriptionUiModelDescriptor(CargoDescriptionUiModelController controller) : base(controller)
		{ }

		public CargoDescriptionUiModelDescriptor()
		{ }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			this.Add(controller.GetLabelControl(Fendezo.Klevas.Lang.GetString("ColumnSeries") + ":"), new Rectangle(12, 7, 38, 17));
			this.Add(controller.SerialIntegerBox, new Rectangle(70, 14, 36, 22));

			this.Add(controller.DescriptionTitleCaptionBox, new Rectangle(12, 30, 181, 17));
			// The three description lines stack 19 pixels apart at the same x position and width.
			this.Add(controller.Description1TextBox, new Rectangle(24, 64, 280, 20));
			this.Add(controller.Description2TextBox, new Rectangle(24, 83, 280, 20));
			this.Add(controller.Description3TextBox, new Rectangle(24, 102, 280, 20));

			this.Add(controller.GetLabelControl(Fendezo.Klevas.Lang.GetString("PlacesCount") + ":"), new Rectangle(144, 117, 32, 17));
			this.Add(controller.PlacesCountIntegerBox, new Rectangle(210, 124, 54, 22));
			this.Add(controller.PackingTypePicker, new Rectangle(264, 124, 40, 22));

			this.Add(controller.GetLabelControl(Fendezo.Klevas.Lang.GetString("MassBruttoKg") + ":"), new Rectangle(304, 54, 74, 17));
			this.Add(controller.MassBruttoNumberBox, new Rectangle(405, 59, 115, 22));
			this.Add(controller.GetLabelControl("kg"), new Rectangle(512, 49, 20, 17));

			this.Add(controller.GetLabelControl(Fendezo.Klevas.Lang.GetString("DepartureCountry")), new Rectangle(304, 78, 74, 17));
			this.Add(controller.DepartureCountryPicker, new Rectangle(405, 83, 40, 22));
			// The country code picker and the read-only name box sit side by side: 40 pixels of
			// picker, then the name at x 446.
			this.Add(controller.DepartureCountryTextBox, new Rectangle(446, 83, 100, 22));

			this.Add(controller.GetLabelControl(Fendezo.Klevas.Lang.GetString("ServiceMark") + ":"), new Rectangle(304, 102, 74, 17));
			this.Add(controller.ServiceMarksTextBox, new Rectangle(405, 107, 135, 22));
		}
	}
}
