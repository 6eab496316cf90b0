/*
 * Builds the edit controls for an APS document's header fields and exposes each one as a property
 * for the screen layout. InitializeControls wraps every control in a Lazy whose factory reads the
 * matching field of document.Header, so a control is created on the first property read and the
 * same instance is reused after that. The Valuation box is linked to the price-in-words box so
 * that changing the value refreshes the words view. The seller and buyer company control groups
 * are refreshed along with the base screen elements. Two helpers restyle base captions with a
 * generic sans-serif font, bold for captions and regular for tooltips.
 */
using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.APS
{
	/// <summary>
	/// Controller specialised for ApsDocument. Every control field below stays null until
	/// InitializeControls assigns it, so reading any control property before then throws
	/// NullReferenceException.
	/// </summary>
	public class ApsDocumentUiModelController : MuitineDocumentUiModelController<ApsDocument>
	{
		/// <summary>
		/// Each Lazy field holds the factory for one control. In Lazy's default thread-safe mode
		/// the factory runs at most once and its result is cached, so repeated reads return the
		/// same control.
		/// </summary>
		private Lazy<IUiControl> dateTextBox;
		private Factory factory;
		/// <summary>
		/// Seller and buyer each get their own CompanyInputControls group, built from the header's
		/// Seller or Buyer field and given this controller.
		/// </summary>
		private Lazy<CompanyInputControls<ApsDocument>> sellerControls;
		private Lazy<CompanyInputControls<ApsDocument>> buyerControls;
		private Lazy<IUiControl> sdkTextBox;
		private Lazy<IUiControl> markTextBox;
		private Lazy<IUiControl> regNrTextBox;
		private Lazy<IUiControl> mileageTextBox;
		private Lazy<IUiControl> identificationNrTextBox;
		private Lazy<IUiControl> valueTextBox;
		private Lazy<IUiControl> disadvantagesTextBox;
		private Lazy<IUiControl> priceWordsTextBox;
		private Lazy<IUiControl> additionalInformationTextBox;
		private Lazy<IUiBindableControl> inCashCheckBox;
		private Lazy<IUiControl> bankCheckbox;
		private Lazy<IUiControl> seriesNumberTextBox;
		private Lazy<IUiBindableControl> isValidCheckBox;
		private Lazy<IUiBindableControl> notValidCheckBox;
		private Lazy<IUiBindableControl> brakesCheckBox;
		private Lazy<IUiBindableControl> steeringCheckBox;
		private Lazy<IUiBindableControl> lightingCheckBox;
		private Lazy<IUiBindableControl> safetyCheckBox;
		private Lazy<IUiBindableControl> gasCheckBox;
		private Lazy<IUiControl> submittedDocumentTextBox;
		private Lazy<IUiControl> submittedDocument2TextBox;
		private Lazy<IUiControl> managerTextBox;
		private Lazy<IUiControl> financierTextBox;
		private Lazy<IUiControl> volumeTextBox;
		private Lazy<IUiControl> powerTextBox;
		private Lazy<IUiControl> massTextBox;
		private Lazy<IUiControl> colorTextBox;
		private Lazy<IUiControl> yearTextBox;
		private Lazy<IUiControl> phoneSellerTextBox;
		private Lazy<IUiControl> eMailAddressSellerTextBox;
		private Lazy<IUiControl> phoneBuyerTextBox;
		private Lazy<IUiControl> eMailAddressBuyerTextBox;
		private Lazy<IUiControl> notesSeriesTextBox;
		private Lazy<IUiControl> numberTextBox;
		private Lazy<IUiControl> traderTextBox;
		private Lazy<IUiControl> trDocumentTextBox;

		public ApsDocumentUiModelController()
		{
		}

		public ApsDocumentUiModelController(Factory factory, IOrmDataRow dataSource)
			: base(factory, dataSource)
		{
		}

		/// <summary>
		/// Stores the factory in this class's own field and passes neither it nor a data row to the
		/// base.
		/// </summary>
		public ApsDocumentUiModelController(Factory factory)
		{
			this.factory = factory;
		}

		#region Controls

		/// <summary>
		/// Each property returns its Lazy's Value. The first read creates the control and later
		/// reads return the cached instance.
		/// </summary>
		public IUiControl DateTextBox
		{
			get { return this.dateTextBox.Value; }
		}

		/// <summary>
		/// Reading SellerControls or BuyerControls builds the whole company control group on the
		/// first read.
		/// </summary>
		public CompanyInputControls<ApsDocument> SellerControls
		{
			get { return sellerControls.Value; }
		}

		public CompanyInputControls<ApsDocument> BuyerControls
		{
			get { return buyerControls.Value; }
		}

	

		public IUiControl SdkTextBox
		{
			get { return sdkTextBox.Value; }
		}

		public IUiControl MarkTextBox
		{
			get { return markTextBox.Value; }
		}

		public IUiControl RegNrTextBox
		{
			get { return regNrTextBox.Value; }
		}

		public IUiControl MileageTextBox
		{
			get { return mileageTextBox.Value; }
		}

		public IUiControl IdentificationNrTextBox
		{
			get { return identificationNrTextBox.Value; }
		}

		public IUiControl ValueTextBox
		{
			get { return valueTextBox.Value; }
		}

		public IUiControl DisadvantagesTextBox
		{
			get { return disadvantagesTextBox.Value; }
		}

		/// <summary>
		/// Also read by the Valuation box's change handler, which refreshes this control.
		/// </summary>
		public IUiControl PriceWordsTextBox
		{
			get { return priceWordsTextBox.Value; }
		}

		public IUiControl AdditionalInformationTextBox
		{
			get { return additionalInformationTextBox.Value; }
		}

		public IUiBindableControl InCashCheckBox
		{
			get { return this.inCashCheckBox.Value; }
		}

		public IUiControl BankCheckbox
		{
			get { return this.bankCheckbox.Value; }
		}

		public IUiControl SeriesNumberTextBox
		{
			get { return this.seriesNumberTextBox.Value; }
		}

		public IUiBindableControl IsValidCheckBox
		{
			get { return this.isValidCheckBox.Value; }
		}

		public IUiBindableControl NotValidCheckBox
		{
			get { return this.notValidCheckBox.Value; }
		}

		public IUiBindableControl BrakesCheckBox
		{
			get { return this.brakesCheckBox.Value; }
		}

		public IUiBindableControl SteeringCheckBox
		{
			get { return this.steeringCheckBox.Value; }
		}

		public IUiBindableControl LightingCheckBox
		{
			get { return this.lightingCheckBox.Value; }
		}

		public IUiBindableControl SafetyCheckBox
		{
			get { return this.safetyCheckBox.Value; }
		}

		public IUiBindableControl GasCheckBox
		{
			get { return this.gasCheckBox.Value; }
		}

		public IUiControl SubmittedDocumentTextBox
		{
			get { return this.submittedDocumentTextBox.Value; }
		}

		public IUiControl SubmittedDocument2TextBox
		{
			get { return this.submittedDocument2TextBox.Value; }
		}

		public IUiControl ManagerTextBox
		{
			get { return this.managerTextBox.Value; }
		}

		public IUiControl FinancierTextBox
		{
			get { return this.financierTextBox.Value; }
		}

		public IUiControl VolumeTextBox
		{
			get { return this.volumeTextBox.Value; }
		}

		public IUiControl PowerTextBox
		{
			get { return this.powerTextBox.Value; }
		}

		public IUiControl MassTextBox
		{
			get { return this.massTextBox.Value; }
		}

		public IUiControl ColorTextBox
		{
			get { return this.colorTextBox.Value; }
		}

		public IUiControl YearTextBox
		{
			get { return this.yearTextBox.Value; }
		}

		public IUiControl PhoneSellerTextBox
		{
			get { return this.phoneSellerTextBox.Value; }
		}

		public IUiControl EMailAddressSellerTextBox
		{
			get { return this.eMailAddressSellerTextBox.Value; }
		}

		public IUiControl PhoneBuyerTextBox
		{
			get { return this.phoneBuyerTextBox.Value; }
		}

		public IUiControl EMailAddressBuyerTextBox
		{
			get { return this.eMailAddressBuyerTextBox.Value; }
		}

		public IUiControl NotesSeriesTextBox
		{
			get { return this.notesSeriesTextBox.Value; }
		}

		public IUiControl NumberTextBox
		{
			get { return this.numberTextBox.Value; }
		}

		public IUiControl TraderTextBox
		{
			get { return this.traderTextBox.Value; }
		}

		public IUiControl TrDocumentTextBox
		{
			get { return this.trDocumentTextBox.Value; }
		}
		#endregion

		#region Initialize

		/// <summary>
		/// Calls the base first, then assigns a factory for every control. Apart from the seller
		/// group, which the event hookup below forces into existence, no control is built while
		/// this method runs.
		/// </summary>
		protected override void InitializeControls()
		{
			base.InitializeControls();

			// dataSource should be an ApsDocument. The as cast yields null for any other type, and
			// every factory below dereferences document, so the first control read would then
			// throw NullReferenceException.
			var document = this.dataSource as ApsDocument;

			// MaxLength is set inside the factory, so the 3-character limit is already in place
			// when the control is first handed out.
			notesSeriesTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentUpperCaseTextBox(document.Header.NotesSeries);
				control.MaxLength = 3;
				return control;
			});

			numberTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentUpperCaseTextBox(document.Header.Number);
				control.MaxLength = 10;
				return control;
			});

			// Display-length boxes with no MaxLength line of their own keep whatever limit
			// GetDocumentDisplayLengthTextBox gives them.
			traderTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.Trader));

			dateTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDateTimeBox(document.Header.Date));

			sellerControls = new Lazy<CompanyInputControls<ApsDocument>>(() => {
				var item = new CompanyInputControls<ApsDocument>(document.Header.Seller, this);
				return item;
			});

			buyerControls = new Lazy<CompanyInputControls<ApsDocument>>(() => {
				var item = new CompanyInputControls<ApsDocument>(document.Header.Buyer, this);
				return item;
			});

			phoneSellerTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.PhoneSeller));
			eMailAddressSellerTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.EmailSeller));
			phoneBuyerTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.PhoneBuyer));
			eMailAddressBuyerTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.EmailBuyer));

			// Reading SellerControls here evaluates sellerControls at once, so this line must stay
			// after that field is assigned or it throws NullReferenceException. Only the seller
			// group gets the after-picker event; the buyer group is left as created.
			SellerControls.AttachAfterCompanyPickerEvent();

			submittedDocumentTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.SubmittedDocument));
			submittedDocument2TextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.SubmittedDocument2));
			managerTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.Manager));
			financierTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.Financier));
			// The upper-case helper is used here as for the notes series, series number and
			// document number, each with its own MaxLength (8, 3, 10 and 10).
			sdkTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentUpperCaseTextBox(document.Header.Sdk);
				control.MaxLength = 8;
				return control;
			});
			markTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.Mark);
				control.MaxLength = 60;
				return control;
			});
			regNrTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.RegNr);
				control.MaxLength = 15;
				return control;
			});
			mileageTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.Mileage);
				control.MaxLength = 10;
				return control;
			});
			identificationNrTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.IdentificationNr);
				control.MaxLength = 20;
				return control;
			});
			// Valuation uses a number box. Each value change calls UpdateControl on the
			// price-in-words box, which creates that box on the first change if it has not been
			// shown yet. The handler reads the property rather than the field, so it always
			// targets the same cached control that the layout displays.
			valueTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentNumberTextBox(document.Header.Valuation);
				control.ValueChangedEvent += (object sender) => {
					this.PriceWordsTextBox.UpdateControl();
				};

				return control;
			});
			volumeTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.Volume));
			powerTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.Power);
				control.MaxLength = 6;
				return control;
			});
			massTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.Mass);
				control.MaxLength = 15;
				return control;
			});
			colorTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.Color);
				control.MaxLength = 15;
				return control;
			});
			yearTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentDisplayLengthTextBox(document.Header.Year);
				control.MaxLength = 4;
				return control;
			});
			// Disadvantages and AdditionalInformation use GetDocumentEditBox and get no length
			// limit here.
			disadvantagesTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentEditBox(document.Header.Disadvantages));

			// PriceWords is bound to a view box and is refreshed by the Valuation handler whenever
			// the value changes.
			priceWordsTextBox = new Lazy<IUiControl>(() => 
				this.GetDocumentViewTextBox(document.Header.PriceWords));

			additionalInformationTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentEditBox(document.Header.AdditionalInformation));
			// The two extra integer arguments for the in-cash, bank and validity check boxes go
			// straight to GetDocumentCheckBox. The equipment check boxes below use its defaults.
			inCashCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.InCash, 8, 150));
			bankCheckbox = new Lazy<IUiControl>(() =>
				this.GetDocumentCheckBox(document.Header.Bank, 8, 100));
			seriesNumberTextBox = new Lazy<IUiControl>(() => {
				var control = this.GetDocumentUpperCaseTextBox(document.Header.SeriesNumber);
				control.MaxLength = 10;
				return control;
			});
			isValidCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.IsValid, 8, 80));
			notValidCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.NotValid, 8, 80));
			brakesCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.Brakes));
			steeringCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.Steering));
			lightingCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.Lighting));
			safetyCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.Safety));
			gasCheckBox = new Lazy<IUiBindableControl>(() =>
				this.GetDocumentCheckBox(document.Header.Gas));
			trDocumentTextBox = new Lazy<IUiControl>(() =>
				this.GetDocumentDisplayLengthTextBox(document.Header.TransportDocument));

		}
		#endregion

		#region IUiModelController

		/// <summary>
		/// Refreshes the base elements first, then the seller and buyer groups. Reading both
		/// properties creates the groups if they have not been built yet.
		/// </summary>
		public override void UpdateScreenElements()
		{
			base.UpdateScreenElements();

			SellerControls.UpdateScreenElements();
			BuyerControls.UpdateScreenElements();
		}
		#endregion

		#region Аксессоры компонентов (Компонент)

		/// <summary>
		/// Takes the base caption and replaces its font with a bold generic sans-serif font. Any
		/// positive fontSize is used as given, for example 12 gives 12-point bold. Zero or a
		/// negative value keeps the base font's size, because the check is fontSize &gt; 0.
		/// </summary>
		public override IUiControl GetDocumentCaption(string caption, int fontSize = 0, int width = 0, Func<bool> isVisible = null)
		{
			var control = base.GetDocumentCaption(caption, fontSize, width, isVisible);
			// fontSize 0 (the default) keeps the size the base gave.
			control.Font = new Font(FontFamily.GenericSansSerif, fontSize > 0 ? fontSize : control.Font.Size, System.Drawing.FontStyle.Bold);
			return control;
		}

		/// <summary>
		/// Calls the base GetDocumentCaption directly, which skips the bold override above, then
		/// sets a regular-weight font using the same size rule.
		/// </summary>
		public IUiControl GetDocumentToolTip(string caption, int fontSize = 0, int width = 0, Func<bool> isVisible = null)
		{
			var control = base.GetDocumentCaption(caption, fontSize, width, isVisible);
			control.Font = new Font(FontFamily.GenericSansSerif, fontSize > 0 ? fontSize : control.Font.Size, System.Drawing.FontStyle.Regular);
			return control;
		}
		#endregion
	}
}
