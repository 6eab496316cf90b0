/*
 * Builds the editing controls for one temporary-list item of a declaration good: a formatted code
 * box with picker dialogs, text boxes, pickers, a taxes grid, a tax-calculation button and a bold
 * read-only totals panel. The constructor chooses, from the taxType string, which TaxesList the
 * grid, the calculation and the totals all share. InitializeControls wraps each control in a Lazy,
 * so a control is built only when its public property is first read. Reading TotalStrings runs
 * GetTotalsContainer, which subscribes to quantity, worth and list events so the totals rebind
 * when those change. Code edits and picker dialogs end in SetMeasureUnits, which copies the chosen
 * record's measure unit onto the item.
 */
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD.Goods.CompensationProducts;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
	/// <summary>
	/// Controller for one BDTemporaryListItem; the base class supplies dataSource, Factory and the
	/// GetDocument* control builders used below.
	/// </summary>
	public class TemporaryItemTaxesUiModelController : MuitineDocumentUiModelController<BDTemporaryListItem>
	{
		/// <summary>
		/// Good the item belongs to; passed to the taxes grid, the lookup dialogs and the units
		/// list.
		/// </summary>
		private BDGood good;
		/// <summary>
		/// Compared with "KP7" and "KP8" to pick the taxes source and which totals rows are shown.
		/// </summary>
		private string taxType;
		private Lazy<IUiControl> descriptionLabel;
		private Lazy<IUiControl> serialIntegerBox;
		private Lazy<IUiBindableControl> d33;
		private Lazy<IUiControl> d34sCaption;
		private Lazy<IUiControl> d33Link;
		private Lazy<IUiBindableControl> d334;
		private Lazy<IUiControl> d334Link;
		private Lazy<IUiBindableControl> d333;
		private Lazy<IUiControl> litarLink;
		private Lazy<IUiControl> taricLink;
		private Lazy<IUiControl> d333Link;
		private Lazy<IUiControl> title1TextBox;
		private Lazy<IUiControl> title2TextBox;
		private Lazy<IUiControl> preferPicker;
		private Lazy<IUiControl> ksalisPicker;
		private Lazy<IUiControl> worthNumberBox;
		private Lazy<IUiControl> quantityNumberBox;
		private Lazy<IUiControl> unitsPicker;
		private Lazy<IUiControl> quantityListUserControl;
		private Lazy<IUiControl> marksTextBox;
		private Lazy<IUiControl> mdataTextBox;
		private Lazy<IUiControl> paymentsContainer;
		/// <summary>
		/// Single list instance shared by the grid descriptor, CalculateTaxesButtonClick and the
		/// totals handlers, so all three see the same entries.
		/// </summary>
		private TaxesList taxesList;
		private Lazy<IUiControl> totalStrings;
		private Lazy<IUiControl> calculateTaxesButton;
		/// <summary>
		/// Summary controls stay null until GetTotalsContainer runs on the first read of
		/// TotalStrings.
		/// </summary>
		private UiModelControl quantityStringControl;
		private UiModelControl valueStringControl;
		private UiModelControl compensationStringControl;
		private UiModelControl outgoingGoodsStringControl;
		private UiModelControl differenceStringControl;
		private UiModelControl dutyStringControl;

		/// <summary>
		/// Leaves good, taxType and taxesList unset.
		/// </summary>
		public TemporaryItemTaxesUiModelController()
		{
		}

		public TemporaryItemTaxesUiModelController(Factory factory, BDTemporaryListItem dataSource, BDGood good, string taxType) : base(factory, dataSource)
		{
			this.good = good;
			// Links the good to the item's code field.
			this.dataSource.PKodasKPN.Good = good;
			// Default is a new list; KP7 and KP8 replace it with the item's own list object, so
			// grid edits land directly in that item's collection.
			taxesList = new TaxesList();
			this.taxType = taxType;
			// KP7 needs dataSource to be a TemporaryImportedProduct and KP8 a CompensationProduct;
			// any other type makes the as-cast null and the property read throw. Other taxType
			// values copy good.Taxes entries into the new list.
			if (taxType == "KP7")
				taxesList = (dataSource as TemporaryImportedProduct).TemporaryImportedTableTaxes;
			else if (taxType == "KP8")
				taxesList = (dataSource as CompensationProduct).CompensationTableTaxes;
			else
				taxesList.AddRange(good.Taxes);
		}

		/// <summary>
		/// Each property below reads its Lazy, so the first read builds the control and later reads
		/// return that same instance.
		/// </summary>
		public TaxesList TaxesList => taxesList;

		public IUiControl DescriptionLabel => descriptionLabel.Value;

		public IUiControl SerialIntegerBox => serialIntegerBox.Value;

		public IUiBindableControl D33 => d33.Value;

		public IUiControl D34sCaption => d34sCaption.Value;

		public IUiControl D33Link => d33Link.Value;

		public IUiBindableControl D334 => d334.Value;

		public IUiControl D334Link => d334Link.Value;

		public IUiBindableControl D333 => d333.Value;

		public IUiControl D333Link => d333Link.Value;

		public IUiControl LitarLink => litarLink.Value;

		public IUiControl TaricLink => taricLink.Value;

		public IUiControl PreferPicker => preferPicker.Value;

		public IUiControl KSalisPicker => ksalisPicker.Value;

		public IUiControl Title1TextBox => title1TextBox.Value;

		public IUiControl Title2TextBox => title2TextBox.Value;

		public IUiControl WorthNumberBox => worthNumberBox.Value;

		public IUiControl QuantityNumberBox => quantityNumberBox.Value;

		public IUiControl UnitsPicker => unitsPicker.Value;

		public IUiControl QuantityListUserControl => quantityListUserControl.Value;

		public IUiControl MarksTextBox => marksTextBox.Value;

		public IUiControl MdataTextBox => mdataTextBox.Value;

		public IUiControl PaymentsContainer => paymentsContainer.Value;

		public IUiControl TotalStrings => totalStrings.Value;

		public IUiControl CalculateTaxesButton => calculateTaxesButton.Value;

		/// <summary>
		/// A zero dimension keeps the control's own; e.g. Size(0, 20) on a 100x17 control gives
		/// 100x20.
		/// </summary>
		public override IUiControl GetUiControl(Func<IUiControl> controlGetter, Size size)
		{
			IUiControl control = controlGetter();
			if (size.Height == 0) size.Height = control.Height;
			if (size.Width == 0) size.Width = control.Width;
			control.Size = size;
			return control;
		}

		public override IUiBindableControl GetBindableControl(object dataSource, string fieldName, Func<IUiBindableControl> controlGetter, Size size, bool attachEnterEvents = true, Func<object, object> sourceGetter = null)
		{
			// Always passes false for attachEnterEvents and drops sourceGetter, whatever the
			// caller supplied.
			return base.GetBindableControl(dataSource, fieldName, controlGetter, size, false);
		}

		protected override void InitializeControls()
		{
			DefaultBackColor = Color.White;
			base.InitializeControls();
			var group = "GoodWhichTemporarelyTakenToRecycle";
			// An EilNr of zero switches the caption key; the same zero also disables the code box
			// further down.
			if ((int)dataSource.EilNr == 0)
				group = "CompensationProductCaption";
			string descriptionByRecord = Lang.GetString(group);
			// The caption text is looked up now, but the label itself is only created on first
			// read of DescriptionLabel.
			descriptionLabel = new Lazy<IUiControl>(() => { return GetLabelControl(descriptionByRecord, 8f, null, true); });
			serialIntegerBox = new Lazy<IUiControl>(() =>
			{
				IUiControl contrl = GetDocumentIntegerTextBox(dataSource.EilNr, 0, 0);
				contrl.Enabled = false;
				return contrl;
			});
			d33 = new Lazy<IUiBindableControl>(() =>
			{
				IUiBindableControl control = GetDocumentFormattedTextBox(dataSource.PKodasKPN, "9999.99.99.99", false, 0, 0);
				// Any change to the code refreshes the item's unit from the newly matched record.
				control.ValueChangedEvent += sender => SetMeasureUnits();
				control.KeyUpped += (sender, e) =>
				{
					KeyPressedEventArgs eventArgs = e as KeyPressedEventArgs;
					// F3 and Ctrl+F3 open opposite picker types, and a _prb_flg of 1 swaps them:
					// with flag 1, F3 opens KpnNumberParameters and Ctrl+F3 opens KpnFormNumbers;
					// with any other value it is the reverse.
					if (eventArgs.KeyPressedChar == "F3" && !eventArgs.Control)
						ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.KpnNumberParameters : KpnPickerType.KpnFormNumbers);
					if (eventArgs.KeyPressedChar == "F3" && eventArgs.Control)
						ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.KpnFormNumbers : KpnPickerType.KpnNumberParameters);
				};
				// The code box is editable only when EilNr is not zero.
				control.Enabled = dataSource.EilNr.Value != 0;
				return control;
			});
			// The link opens the same picker type as plain F3.
			d33Link = new Lazy<IUiControl>(() => { return GetClassificationLink(() => { ShowKpnForm(D33Link, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.KpnNumberParameters : KpnPickerType.KpnFormNumbers); }); });
			// These two handlers are attached directly, not inside a Lazy, so they are active even
			// when D33 is never displayed.
			dataSource.PKodasKPN.ChooseGoodsFormActivated += (eventArgs) =>
			{
				PrekListPickerUiModelForm formLayout = new PrekListPickerUiModelForm(args => { return new OrgaprekEditUiModelDescriptor(args); });
				formLayout.Initialize(UiSystem.Instance.Factory, eventArgs);
				int modalResult = UiSystem.ShowDialog(() => { return formLayout.GetControl() as IUiForm; });
				// Dialog result 1 clears Cancel and 2 sets it; any other result leaves Cancel as
				// it was.
				if (modalResult == 1)
					eventArgs.Cancel = false;
				else if (modalResult == 2)
					eventArgs.Cancel = true;
			};
			dataSource.PKodasKPN.ChooseKpn10FormActivated += (eventArgs) =>
			{
				Kpn10UiModelForm formLayout = new Kpn10UiModelForm(eventArgs);
				formLayout.Initialize(UiSystem.Instance.Factory);
				int modalResult = UiSystem.ShowDialog(() => { return formLayout.GetControl() as IUiForm; });
				if (modalResult == 1)
				{
					// Takes the first ten characters of the picked ident (Substring throws if it
					// is shorter), then rebinds D33 so the box shows the new code; reading D33
					// here builds the box if it does not exist yet.
					dataSource.PKodasKPN.Value = (eventArgs.DataSource as pkodai10).ident.Substring(0, 10);
					D33.UpdateBinding();
				}
			};
			d334 = new Lazy<IUiBindableControl>(() =>
			{
				IUiBindableControl control = GetDocumentUpperCaseTextBox(dataSource.Amokskd, 0, 0);
				// Four characters at most; D333 below uses the same limit.
				control.MaxLength = 4;
				return control;
			});
			d34sCaption = new Lazy<IUiControl>(() => { return GetLabelControl(Lang.GetString("PkKodas")); });
			// Opens with filter D334 and search text LITAR through TaricForm.Show, while the TARIC
			// and D333 links go through the document's ShowTaricForm.
			d334Link = new Lazy<IUiControl>(() => { return GetClassificationLink(() =>
			{
				var bd = dataSource.Document as BDDocument;
				DataSourceEventArgs eventArgs = new DataSourceEventArgs(good) { DefaultFilter = "D334", SearchText = "LITAR" };
				TaricForm.Show(eventArgs);
			}); });
			litarLink = new Lazy<IUiControl>(() =>
			{
				var control = GetLink(Lang.GetString("LITAR"), () =>
				{
					var bd = ((BDDocumentBase)DataSource).Bd;
					DataSourceEventArgs eventArgs = new DataSourceEventArgs(good) { DefaultFilter = "D333", SearchText = "LITAR" };
					TaricForm.Show(eventArgs);
				}, 6);
				// Kept out of the tab order so keyboard focus moves between input fields only.
				control.TabStop = false;
				return control;
			});
			taricLink = new Lazy<IUiControl>(() =>
			{
				var control = GetLink(Lang.GetString("TARIC"), () =>
				{
					var bd = ((BDDocumentBase)DataSource).Bd;
					DataSourceEventArgs eventArgs = new DataSourceEventArgs(good) { DefaultFilter = "D333", SearchText = "TARIC" };
					bd.ShowTaricForm(eventArgs);
				}, 6);
				control.TabStop = false;
				return control;
			});
			d333 = new Lazy<IUiBindableControl>(() =>
			{
				IUiBindableControl control = GetDocumentUpperCaseTextBox(dataSource.MMokskd, 0, 0);
				control.MaxLength = 4;
				return control;
			});
			d333Link = new Lazy<IUiControl>(() => { return GetClassificationLink(() =>
			{
				var bd = dataSource.Document as BDDocument;
				DataSourceEventArgs eventArgs = new DataSourceEventArgs(good) { DefaultFilter = "D333", SearchText = "LITAR" };
				bd.ShowTaricForm(eventArgs);
			}); });
			preferPicker = new Lazy<IUiControl>(() => { return GetDocumentPicker(dataSource.Prefer); });
			ksalisPicker = new Lazy<IUiControl>(() => { return GetDocumentPicker(dataSource.CountryCode); });
			title1TextBox = new Lazy<IUiControl>(() =>
			{
				IUiBindableControl control = GetDocumentTextBox(dataSource.PrPav1, 0, 0);
				control.Caption = Lang.GetString("Pavadinimas");
				return control;
			});
			title2TextBox = new Lazy<IUiControl>(() =>
			{
				IUiBindableControl control = GetDocumentTextBox(dataSource.PrPav2, 0, 0);
				control.Caption = Lang.GetString("Pavadinimas");
				return control;
			});
			worthNumberBox = new Lazy<IUiControl>(() => { return GetDocumentNumberTextBox(dataSource.Verte, 0, 0); });
			quantityNumberBox = new Lazy<IUiControl>(() => { return GetDocumentIntegerTextBox(dataSource.Kiekis, 0, 0); });
			unitsPicker = new Lazy<IUiControl>(() => { return GetDocumentPicker(dataSource.UnitCode); });
			// The 49x17 button opens ShowUnitsListWindow.
			quantityListUserControl = new Lazy<IUiControl>(() => { return GetButton(Lang.GetString("Sarasas"), ShowUnitsListWindow, new Size(49, 17)); });
			marksTextBox = new Lazy<IUiControl>(() => { return GetDocumentTextBox(dataSource.MZymos); });
			mdataTextBox = new Lazy<IUiControl>(() => { return GetDocumentDateBox(dataSource.MData); });
			// The outer panel and the inner grid are fixed at 375x138 with AutoSize off; the
			// descriptor receives the shared TaxesList, so the grid shows whatever the constructor
			// or a calculation placed there.
			paymentsContainer = new Lazy<IUiControl>(() =>
			{
				IUiContainer container = Factory.UserInterface.Containers.Panel;
				container.Size = new Size(375, 138);
				container.AutoSize = false;
				TaxesUiModelListDescriptor descriptor = new TaxesUiModelListDescriptor(good, TaxesList, dataSource, dataSource.EilNr.ToString());
				descriptor.Initialize(Factory);
				descriptor.UiDockStyle = UiDockStyle.Fill;
				IUiContainer control = descriptor.GetControl() as IUiContainer;
				control.Size = new Size(375, 138);
				container.AddControl(control);
				return container;
			});
			calculateTaxesButton = new Lazy<IUiControl>(() => { return GetButton(Lang.GetString("BDBisSkaiciuotiMokesciusButtonCaption"), CalculateTaxesButtonClick, new Size(150, 18)); });
			// Built on first read, which is also when the totals start listening for changes.
			totalStrings = new Lazy<IUiControl>(() => { return GetTotalsContainer(); });
		}

		/// <summary>
		/// Creates all six summary controls, but adds only quantity and worth plus duty for KP7, or
		/// the three compensation rows for KP8; any other taxType shows only quantity and worth.
		/// Duty and compensation share coordinates in both layouts because at most one of them is
		/// added.
		/// </summary>
		private IUiControl GetTotalsContainer()
		{
			IUiContainer totalContainer = Factory.UserInterface.Containers.Panel;
			totalContainer.Size = HorizontalTotals ? new Size(850, 50) : new Size(267, 138);
			totalContainer.AutoSize = false;
			// KP7 totals the compensation quantity and value; every other taxType uses the
			// reimported compensation totals.
			quantityStringControl = GetSummaryModelControl("kiekis", taxType == "KP7" ? (IDocument)dataSource.TotalCompensationQuantity : (IDocument)dataSource.TotalReimportedCompensationQuantity);
			valueStringControl = GetSummaryModelControl("Worth", taxType == "KP7" ? (IDocument)dataSource.TotalCompensationValue : (IDocument)dataSource.TotalReimportedCompensationValue);
			dutyStringControl = GetSummaryModelControl("Duty", (IDocument)dataSource.TotalCompensationDutyValue);
			compensationStringControl = GetSummaryModelControl("CompensationalProductAndNumber", dataSource.CompensationHeaderTaxTotal);
			outgoingGoodsStringControl = GetSummaryModelControl("FreeOutgoingGoodsAndNumber", dataSource.OutgoingGoodsTaxTotal);
			differenceStringControl = GetSummaryModelControl("DifferenceAndNumber", dataSource.CompensationAndOutgoingDifference);
			dataSource.Kiekis.IsValidationMode = true;
			dataSource.Verte.IsValidationMode = true;
			// A quantity or worth edit rebinds only its own total, while any list change or
			// addition rebinds all six.
			dataSource.Kiekis.ValueChanged += (sender, e) => quantityStringControl.UpdateBinding();
			dataSource.Verte.ValueChanged += (sender, e) => valueStringControl.UpdateBinding();
			TaxesList.ItemChanged += TaxesList_ItemChangedOrAdded;
			TaxesList.ItemAdded += TaxesList_ItemChangedOrAdded;
			// Horizontal puts every pair in one 850x50 row with captions 5px below their values;
			// vertical stacks them in a 267x138 panel with a 23px step, captions at y 5, 28, 51,
			// 74 and 97.
			if (HorizontalTotals) {
				quantityStringControl.CaptionControl.Location = new Point(0, 5);
				quantityStringControl.View.Location = new Point(45, 0);
				valueStringControl.CaptionControl.Location = new Point(135, 5);
				valueStringControl.View.Location = new Point(180, 0);
				dutyStringControl.CaptionControl.Location = new Point(270, 5);
				dutyStringControl.View.Location = new Point(325, 0);
				compensationStringControl.CaptionControl.Location = new Point(270, 5);
				compensationStringControl.View.Location = new Point(340, 0);
				outgoingGoodsStringControl.CaptionControl.Location = new Point(425, 5);
				outgoingGoodsStringControl.View.Location = new Point(490, 0);
				differenceStringControl.CaptionControl.Location = new Point(580, 5);
				differenceStringControl.View.Location = new Point(640, 0);
			}
			else {
				quantityStringControl.CaptionControl.Location = new Point(10, 5);
				quantityStringControl.View.Location = new Point(76, 0);
				valueStringControl.CaptionControl.Location = new Point(10, 28);
				valueStringControl.View.Location = new Point(76, 23);
				dutyStringControl.CaptionControl.Location = new Point(10, 51);
				dutyStringControl.View.Location = new Point(76, 46);
				compensationStringControl.CaptionControl.Location = new Point(10, 51);
				compensationStringControl.View.Location = new Point(76, 46);
				outgoingGoodsStringControl.CaptionControl.Location = new Point(10, 74);
				outgoingGoodsStringControl.View.Location = new Point(76, 69);
				differenceStringControl.CaptionControl.Location = new Point(10, 97);
				differenceStringControl.View.Location = new Point(76, 92);
			}
			totalContainer.AddControl(quantityStringControl.CaptionControl);
			totalContainer.AddControl(quantityStringControl.View);
			totalContainer.AddControl(valueStringControl.CaptionControl);
			totalContainer.AddControl(valueStringControl.View);
			if (taxType == "KP7") {
				totalContainer.AddControl(dutyStringControl.CaptionControl);
				totalContainer.AddControl(dutyStringControl.View);
			} else if (taxType == "KP8") {
				totalContainer.AddControl(compensationStringControl.CaptionControl);
				totalContainer.AddControl(compensationStringControl.View);
				totalContainer.AddControl(outgoingGoodsStringControl.CaptionControl);
				totalContainer.AddControl(outgoingGoodsStringControl.View);
				totalContainer.AddControl(differenceStringControl.CaptionControl);
				totalContainer.AddControl(differenceStringControl.View);
			}
			return totalContainer;
		}

		public bool HorizontalTotals { get; set; }

		/// <summary>
		/// Gives the caption and value a bold font and takes the control out of edit mode, so
		/// totals are display only.
		/// </summary>
		private UiModelControl GetSummaryModelControl(string name, IDocument documentItem)
		{
			var control = GetModelControlEx(name, () => GetDocumentNumberTextBox(documentItem));
			control.CaptionControl.Font = new Font(control.CaptionControl.Font, FontStyle.Bold);
			control.Control.Font = new Font(control.Control.Font, FontStyle.Bold);
			control.IsEditMode = false;
			return control;
		}

		/// <summary>
		/// Ignores index and item and refreshes all six controls, including those not added to the
		/// panel for the current taxType.
		/// </summary>
		public void TaxesList_ItemChangedOrAdded(int index, object item)
		{
			quantityStringControl.UpdateBinding();
			valueStringControl.UpdateBinding();
			dutyStringControl.UpdateBinding();
			compensationStringControl.UpdateBinding();
			outgoingGoodsStringControl.UpdateBinding();
			differenceStringControl.UpdateBinding();
		}

		private void ShowUnitsListWindow()
		{
			// List keyed by the good, "VNT", the item's EilNr as text and good.D321; the dialog's
			// descriptor works on this item's AdditionalUnits.
			BdTemporaryList<SupplementaryUnit> dataSource = new BdTemporaryList<SupplementaryUnit>(good, "VNT", this.dataSource.EilNr.ToString(), (int)good.D321);
			UiSystem.ShowDialog(() =>
			{
				// The title uses good.D321 as its format argument; the controller itself is passed
				// to the form.
				var formLayout = new BdTemporaryListUiModelForm<BDTemporaryListItem>(good, Lang.GetString("ItemNoAdditionalUnitsList", good.D321.Value), (document) => new AdditionalUnitsUiModelListDescriptor(document, this.dataSource.AdditionalUnits, false), this, new Rectangle());
				formLayout.Initialize(UiSystem.Instance.Factory);
				return formLayout.GetControl() as IUiForm;
			});
		}

		private void CalculateTaxesButtonClick()
		{
			// Copies the code into PKodas when PKodas is empty, before the calculator runs.
			if (string.IsNullOrEmpty(dataSource.PKodas) && dataSource.PKodasKPN != null)
				dataSource.PKodas.Value = dataSource.PKodasKPN.Value;
			TaxesCalculator calculator = new TaxesCalculator(dataSource.Good, TaxesCalculatorMode.Runway, dataSource);
			// Exceptions are not thrown and logic validation is skipped, so a failed run can
			// finish with ResultData null.
			calculator.ThrowsException = false;
			calculator.FromLogicValidate = false;
			dataSource.Bd.ExecuteDataTaskRunner(Lang.GetString("MokesciuApskaiciavimas"), calculator);
			// The list is emptied before results are added, so a run with null ResultData leaves
			// the grid empty instead of keeping the old taxes.
			TaxesList.Clear();
			if (calculator.ResultData != null)
				TaxesList.AddRange(calculator.ResultData);
		}

		/// <summary>
		/// Sets the code field's picker flags and screen area, then validates it, refreshes the
		/// unit and signals a state change.
		/// </summary>
		private void ShowKpnForm(object sender, KpnPickerType pickerType = KpnPickerType.Classic)
		{
			dataSource.PKodasKPN.ForceKpn10 = true;
			dataSource.PKodasKPN.MustShowForm = true;
			dataSource.PKodasKPN.PickerType = pickerType;
			IUiControl control = sender as IUiControl;
			// The area uses the sender's screen position and size, or an empty rectangle when the
			// sender is not an IUiControl.
			dataSource.PKodasKPN.Area = new Rectangle((control)?.ScreenRectangle.Location ?? new Point(), (control?.Size) ?? new Size());
			dataSource.PKodasKPN.Validate();
			SetMeasureUnits();
			OnDocumentStateChanged(sender);
		}

		/// <summary>
		/// Prefers mtvnt1 and falls back to mtvnt when mtvnt1 is null or blank; e.g. mtvnt1 " "
		/// yields mtvnt. With no matched record, Units is left unchanged.
		/// </summary>
		private void SetMeasureUnits()
		{
			KpnBase kpnRecord = dataSource.PKodasKPN?.KpnRecord;
			if (kpnRecord == null)
				return;
			dataSource.Units = string.IsNullOrWhiteSpace(kpnRecord.mtvnt1) ? kpnRecord.mtvnt : kpnRecord.mtvnt1;
		}
	}
}
