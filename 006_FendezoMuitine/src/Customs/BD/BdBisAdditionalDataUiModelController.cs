/*
 * Provides lazily created, data-bound controls for a BDGood's additional data, read by a layout
 * through the public properties. Some controls bind to fields of the good itself. Others bind to
 * the header's NctsMdasData, reached through the good's BDDocument, so one view edits both levels.
 * InitializeControls must run before any property is read, because until then the Lazy fields are
 * null. UpdateScreenElements sets enabled flags on bound fields and then calls the base refresh.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd
{
	public class BdBisAdditionalDataUiModelController : MuitineUiModelController<BDGood>
	{
		/// <summary>
		/// Each Lazy wraps a factory set in InitializeControls. The control is built on the first
		/// access to its property and reused after that.
		/// </summary>
		private Lazy<IUiControl> iskrVieTextBox;
		private Lazy<IUiBindableControl> d013;
		private Lazy<IUiBindableControl> d15a;
		private Lazy<IUiBindableControl> d17a;
		private Lazy<IUiBindableControl> regionOfDestinationPicker;
		private Lazy<IUiControl> securityRadioButton;
		private Lazy<IUiBindableControl> undgPicker;
		private Lazy<IUiBindableControl> transpMbPicker;
		private Lazy<IUiBindableControl> komRegNrTextBox;
		private Lazy<IUiBindableControl> placeOfLoadingTextBox;
		private Lazy<IUiBindableControl> placeOfUnLoadingTextBox;
		private Lazy<IUiBindableControl> d44LeiNr;

		/// <summary>
		/// Leaves the factory and data source unset; only the two-argument constructor passes them
		/// to the base.
		/// </summary>
		public BdBisAdditionalDataUiModelController() { }
		/// <summary>
		/// The caption argument is "NTKS" when the document header D001 is "TR", and "MDAS"
		/// otherwise; for example, "IM" yields "MDAS".
		/// </summary>
		internal string GetFormCaption()
			=> Lang.GetString("PrekesBendriPapildomiDuomenys", new object[]{ (dataSource.Document as BDDocument).Header.D001.Value == "TR" ? "NTKS" : "MDAS" });


		public BdBisAdditionalDataUiModelController(Factory factory, BDGood dataSource) : base(factory, dataSource) { }

		public IUiControl IskrVieTextBox => iskrVieTextBox.Value;

		public IUiBindableControl D013 => d013.Value;

		public IUiBindableControl D15A => d15a.Value;

		public IUiBindableControl D17A => d17a.Value;

		public IUiBindableControl RegionOfDestinationPicker => regionOfDestinationPicker.Value;

		public IUiControl SecurityRadioButton => securityRadioButton.Value;

		public IUiBindableControl UNDGPicker => undgPicker.Value;

		public IUiBindableControl TranspMbPicker => transpMbPicker.Value;

		public IUiBindableControl KomRegNrTextBox => komRegNrTextBox.Value;

        public IUiBindableControl PlaceOfLoadingTextBox => placeOfLoadingTextBox.Value;
        public IUiBindableControl PlaceOfUnLoadingTextBox => placeOfUnLoadingTextBox.Value;
		public IUiBindableControl D44LeiNr => d44LeiNr.Value;


        protected override void InitializeControls()
        {
            base.InitializeControls();

            iskrVieTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Iskr_Vie, 0, 260));
            // LetEmptyValue is set on the field only when the picker is first built, that is, on
            // the first read of D17A. D15A and D013 follow the same pattern.
            d17a = new Lazy<IUiBindableControl>(() =>
            {
                var ui = GetDocumentPicker(dataSource.D17A, 0, 40);
                dataSource.D17A.LetEmptyValue = true;
                return ui;
            });
            regionOfDestinationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.RegionOfDestination, 0, 40));
            d15a = new Lazy<IUiBindableControl>(() =>
            {
                var ui = GetDocumentPicker(dataSource.D15A, 0, 40);
                dataSource.D15A.LetEmptyValue = true;
                return ui;
            });
            d013 = new Lazy<IUiBindableControl>(() =>
            {
                var ui = GetDocumentPicker(dataSource.D013, 0, 50);
                dataSource.D013.LetEmptyValue = true;
                return ui;
            });
            securityRadioButton = new Lazy<IUiControl>(() =>
            {
                var security = (dataSource.Document as BDDocument).Header.NctsMdasData.Security;
                // A zero Security value is replaced with 1 before binding, so the radio button
                // starts on a set value. IsFromGood is marked on the header field, and the control
                // lays out horizontally and is not editable.
                if (security.Value == 0)
                {
                    security.Value = 1;
                }
                security.IsFromGood = true;
                var ui = GetDocumentRadioButton(security, new[] { Lang.GetString("LBL_TAIP"), Lang.GetString("LBL_NE") }, 150) as IUiOptionControl;
                ui.IsHorizontalFlow = true;
                ui.IsEditMode = false;
                return ui;
            });
            undgPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.UNDG, 0, 100));
            transpMbPicker = new Lazy<IUiBindableControl>(() =>
            {
                // The transport payment method binds a text box to the header field, even though
                // its property is named as a picker. UpdateScreenElements disables this field.
                return GetDocumentTextBox((dataSource.Document as BDDocument).Header.NctsMdasData.Transp_Mb, 0, 30);
            });
            komRegNrTextBox = new Lazy<IUiBindableControl>(() =>
            {
                return GetDocumentTextBox((dataSource.Document as BDDocument).Header.NctsMdasData.KomRegNr, 0, 395);
            });
            placeOfLoadingTextBox = new Lazy<IUiBindableControl>(() =>
            {
                return GetDocumentTextBox((dataSource.Document as BDDocument).Header.NctsMdasData.Pakr_Vie, 0, 275);
            });
            placeOfUnLoadingTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // The unloading place here binds to the header's Iskr_Vie, while IskrVieTextBox
                // binds to the good's own Iskr_Vie.
                return GetDocumentTextBox((dataSource.Document as BDDocument).Header.NctsMdasData.Iskr_Vie, 0, 275);
            });

			d44LeiNr = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(dataSource.D44.D44LLEIDNR, 0, 50));
		}

		public override void UpdateScreenElements()
		{
			(dataSource.Document as BDDocument).Header.NctsMdasData.Transp_Mb.IsEnabled = false;
			// D013 is editable only when the header D01.D013 value equals "T-" after trimming. For
			// example, " T- " enables it and "T1" disables it.
			dataSource.D013.IsEnabled = (dataSource?.Document as BDDocument).Header.D01.D013.Value.Trim() == "T-";
			base.UpdateScreenElements();
		}
	}
}
