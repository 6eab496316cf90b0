/*
 * Builds the edit controls for one cargo description row held in a BDTemporaryListItem.
 * InitializeControls only wraps each control factory in a Lazy, so a control is created and bound
 * to its field the first time its property is read, typically by a descriptor laying out the form.
 * Reading a property before InitializeControls has run finds a null field. Sizes default to the
 * control's own width or height, and bindable controls are always created without enter events.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
	using System;
	using System.Drawing;

	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Muitine.Basic.Classification;
	using Fendezo.Muitine.Core.Document;
	using Fendezo.Klevas.Core.Orm;

	public  class CargoDescriptionUiModelController : MuitineDocumentUiModelController<BDTemporaryListItem>
	{

		/// <summary>
		/// Each Lazy is assigned in InitializeControls and yields one shared control instance per
		/// controller.
		/// </summary>
		private Lazy<IUiControl> serialIntegerBox;
		private Lazy<IUiControl> descriptionTitleCaptionBox;
		private Lazy<IUiControl> description1TextBox;
		private Lazy<IUiControl> description2TextBox;
		private Lazy<IUiControl> description3TextBox;
		private Lazy<IUiControl> placesCountIntegerBox;
		private Lazy<IUiControl> packingTypePicker;
		private Lazy<IUiButtonControl> taxesCountButton;
		private Lazy<IUiControl> massBruttoNumberBox;
		private Lazy<IUiControl> departureCountryPicker;
		private Lazy<IUiControl> departureCountryTextBox;
		private Lazy<IUiControl> serviceMarksTextBox;

		public CargoDescriptionUiModelController()
		{
		}

		public CargoDescriptionUiModelController(Factory factory, BDTemporaryListItem dataSource) :
			base(factory, dataSource)
		{
		}

		public IUiControl SerialIntegerBox => serialIntegerBox.Value;
		public IUiControl DescriptionTitleCaptionBox => descriptionTitleCaptionBox.Value;
		public IUiControl Description1TextBox => description1TextBox.Value;
		public IUiControl Description2TextBox => description2TextBox.Value;
		public IUiControl Description3TextBox => description3TextBox.Value;
		public IUiControl PlacesCountIntegerBox => placesCountIntegerBox.Value;
		public IUiControl PackingTypePicker => packingTypePicker.Value;
		public IUiButtonControl TaxesCountButton => taxesCountButton.Value;
		public IUiControl MassBruttoNumberBox => massBruttoNumberBox.Value;
		public IUiControl DepartureCountryPicker => departureCountryPicker.Value;
		public IUiControl DepartureCountryTextBox => departureCountryTextBox.Value;
		public IUiControl ServiceMarksTextBox => serviceMarksTextBox.Value;

		public override IUiControl GetUiControl(Func<IUiControl> controlGetter, Size size)
		{
			// A zero dimension keeps the control's natural size; for example, Size(0, 22) on a
			// control 100 wide gives 100 by 22.
			var control = controlGetter.Invoke();
			if (size.Height == 0)
				size.Height = control.Height;

			if (size.Width == 0)
				size.Width = control.Width;

			control.Size = size;
			return control;
		}

		public override IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter, Size size, bool attachEnterEvents = true, Func<object, object> sourceGetter = null)
		{
			// Always passes false for attachEnterEvents and drops sourceGetter, whatever the
			// caller asked for.
			return base.GetBindableControl(dataSource, fieldName, controlGetter, size, false);
		}

		protected override void InitializeControls()
		{
			this.DefaultBackColor = Color.White;

			base.InitializeControls();

			// The series number box shows EilNr read-only.
			serialIntegerBox = new Lazy<IUiControl>(() =>
			{
				var box = GetDocumentIntegerTextBox(dataSource.EilNr);
				box.Enabled = false;

				return box;
			});

			descriptionTitleCaptionBox = new Lazy<IUiControl>(() => GetLabelControl(Fendezo.Klevas.Lang.GetString("ItemDescriptionMarking")));
			description1TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.PrPav1));
			description2TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.PrPav2));
			description3TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.PrPav3));
			placesCountIntegerBox = new Lazy<IUiControl>(() => GetDocumentIntegerTextBox(dataSource.PrViet));
			packingTypePicker = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.IPakr));
			// A fixed 144 by 24 button whose click runs CalculateTaxes.
			taxesCountButton = new Lazy<IUiButtonControl>(() => GetButton(Fendezo.Klevas.Lang.GetString("TaxesCalculation"), this.CalculateTaxes, new Size(144, 24)) as IUiButtonControl);
			// Labelled by the descriptor as gross mass in kilograms, but bound to Kiekis as a
			// number box.
			massBruttoNumberBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.Kiekis));
			departureCountryPicker = new Lazy<IUiControl>(() =>
			{
				var www = GetDocumentPicker(dataSource.CountryCode);
				return www;
			});

			// The country name box is read-only and re-reads its binding whenever CountryCode
			// changes, so the picker's selection is mirrored here; the handler is attached only
			// once the box is first created.
			departureCountryTextBox = new Lazy<IUiControl>(() =>
			{
				var control = GetDocumentTextBox(dataSource.CountryName);
				control.Enabled = false;
				dataSource.CountryCode.ValueChanged += (sender, e) => (control as IUiBindableControl).UpdateBinding();
				return control;
			});
			serviceMarksTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.MZymos));
		}

		private void CalculateTaxes()
		{
		}


	}


}
