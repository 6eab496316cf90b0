/*
 * Builds and wires the controls for block 23 of a BD document: the D50 person and department
 * fields, the six D51 transit offices, the L0 registration fields, the D52 and D53 guarantee
 * fields and the D54 storage place. Each control is held in a Lazy whose factory is assigned in
 * InitializeControls, so it is created from its data field on the first read of its property.
 * Handlers attached there write to the document and then call UpdateScreenElements or
 * OnDocumentStateChanged. UpdateScreenElements recomputes visibility, enabled state, caption
 * colour and the combined D50AT text. Besides the lazies, the only field is
 * isGuaranteeWindowOpened, which stops the guarantee form from opening again while it is already
 * open.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.Bd.Bnd23
{
	/// <summary>
	/// Контроллер UI-модели документа для МУИ-ИТ 23 блок
	/// </summary>
	public class Bnd23UiModelController : BdDocumentPartUiModelController<BD.BDDocument>
	{
		#region Fields

		/// <summary>
		/// Composite company input for the D50 data field, read through D50.
		/// </summary>
		private Lazy<CompanyInputControls<BD.BDDocument>> d50;

		private Lazy<IUiBindableControl> d50Tir;
		private Lazy<IUiBindableControl> d50AT;
		/// <summary>
		/// The two caption boxes and the two edit text boxes are sized, placed and added to a
		/// container only inside the d50Container factory. Until that factory runs they keep the
		/// defaults they were created with.
		/// </summary>
		private Lazy<IUiControl> d50PEditCaptionBox;
		private Lazy<IUiBindableControl> d50ATEditTextBox;
		private Lazy<IUiControl> d50P2EditCaptionBox;

		private Lazy<IUiBindableControl> d50AT2EditTextBox;

		/// <summary>
		/// Reading this Value also creates d50AT, both caption boxes and both edit text boxes,
		/// because its factory reads their Value properties. All of those lazies must therefore be
		/// assigned before d50Container.Value is first read.
		/// </summary>
		private Lazy<IUiControl> d50Container;

		private Lazy<IUiBindableControl> d50V;
		private Lazy<IUiBindableControl> d50D;

		/// <summary>
		/// One transit-office input set per D51 subfield, from D511 to D516.
		/// </summary>
		private Lazy<TransitOfficeInputControls<BD.BDDocument>> d511;
		private Lazy<TransitOfficeInputControls<BD.BDDocument>> d512;
		private Lazy<TransitOfficeInputControls<BD.BDDocument>> d513;
		private Lazy<TransitOfficeInputControls<BD.BDDocument>> d514;
		private Lazy<TransitOfficeInputControls<BD.BDDocument>> d515;
		private Lazy<TransitOfficeInputControls<BD.BDDocument>> d516;

		/// <summary>
		/// Registration block L0. L0DPS and L0DPA are also forced visible after the seals dialog
		/// closes.
		/// </summary>
		private Lazy<IUiBindableControl> l0CNR;
		private Lazy<IUiBindableControl> l0DRE;
		private Lazy<IUiBindableControl> l0DPS;
		private Lazy<IUiBindableControl> l0DPA;
		private Lazy<IUiBindableControl> l0DDA;
		private Lazy<IUiBindableControl> l0DAT;

		private Lazy<IUiControl> sealButton;

		/// <summary>
		/// Guarantee fields of D52. D52NC_RN opens the guarantee form when it gets focus, and the
		/// others are rebound after that form returns.
		/// </summary>
		private Lazy<IUiBindableControl> d52NC_RN;
		private Lazy<IUiBindableControl> d52G;
		private Lazy<IUiBindableControl> d52S;
		private Lazy<IUiControl> d52PKCaption;
		private Lazy<IUiBindableControl> d52NC_PK;
		private Lazy<IUiControl> d52NCaption;
		private Lazy<IUiBindableControl> d52N;
		private Lazy<IUiBindableControl> d52P;

		private Lazy<IUiBindableControl> d54V;
		private Lazy<IUiBindableControl> d54D;
		private Lazy<IUiBindableControl> d54AT;
		private Lazy<IUiBindableControl> d54P;
		private Lazy<IUiBindableControl> d54A;

		private Lazy<IUiBindableControl> d53K;

		/// <summary>
		/// Buttons that copy D02 or D14 into D50. UpdateScreenElements sets whether they are
		/// enabled and visible.
		/// </summary>
		private Lazy<IUiControl> l2Button;
		private Lazy<IUiControl> l14Button;

		#endregion Fields

		/// <summary>
		/// Set to true while ShowD52DataForm is showing the guarantee form, so a GotFocus raised
		/// during that time does not open the form again. It is reset in a finally block.
		/// </summary>
		private bool isGuaranteeWindowOpened = false;

		#region Constructors

		/// <summary>
		/// Конструктор
		/// </summary>
		public Bnd23UiModelController()
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="parent">Контроллер владелец</param>
		/// <param name="factory">Фабрика контролов</param>
		/// <param name="dataSource">Источние данных</param>
		public Bnd23UiModelController(BdDocumentUiModelController parent, Factory factory, Klevas.Core.Orm.IOrmDataRow dataSource)
		: base(parent, factory, dataSource)
		{
		}

		#endregion Constructors

		#region Iterface

		#region Controls properties

		/// <summary>
		/// Графа 50 - Отправление
		/// </summary>
		public CompanyInputControls<BD.BDDocument> D50 => d50.Value;

		/// <summary>
		/// Графа 50 - Tir
		/// </summary>
		public IUiBindableControl D50Tir => d50Tir.Value;

		/// <summary>
		/// Графа 50 - АТ (название подразделения)
		/// </summary>
		public IUiBindableControl D50AT => d50AT.Value;

		/// <summary>
		/// Графа 50 - Контейнер подразделения таможни
		/// </summary>
		public IUiControl D50Container => d50Container.Value;

		/// <summary>
		/// Графа 50 - Подпись Financinių įsipareigojimų prisiėmimą patvirtinusio asmens pareigų pavadinimas
		/// </summary>
		public IUiBindableControl D50V => d50V.Value;

		/// <summary>
		/// Графа 50 - Подписание документа
		/// </summary>
		public IUiBindableControl D50D => d50D.Value;

		/// <summary>
		/// Графа 51.1 - Отправление
		/// </summary>
		public TransitOfficeInputControls<BD.BDDocument> D511 => d511.Value;

		/// <summary>
		/// Графа 51.2 - Отправление
		/// </summary>
		public TransitOfficeInputControls<BD.BDDocument> D512 => d512.Value;

		/// <summary>
		/// Графа 51.3 - Отправление
		/// </summary>
		public TransitOfficeInputControls<BD.BDDocument> D513 => d513.Value;

		/// <summary>
		/// Графа 51.4 - Отправление
		/// </summary>
		public TransitOfficeInputControls<BD.BDDocument> D514 => d514.Value;

		/// <summary>
		/// Графа 51.5 - Отправление
		/// </summary>
		public TransitOfficeInputControls<BD.BDDocument> D515 => d515.Value;

		/// <summary>
		/// Графа 51.6 - Отправление
		/// </summary>
		public TransitOfficeInputControls<BD.BDDocument> D516 => d516.Value;

		/// <summary>
		/// Графа 0.В - Номер BD
		/// </summary>
		public IUiBindableControl L0CNR => l0CNR.Value;
		/// <summary>
		/// Графа 0.В - Дата регистрации
		/// </summary>
		public IUiBindableControl L0DRE => l0DRE.Value;
		/// <summary>
		/// Графа 0.В - Время регистрации
		/// </summary>
		public IUiBindableControl L0DPS => l0DPS.Value;
		/// <summary>
		/// Графа 0.В - Место регистрации
		/// </summary>
		public IUiBindableControl L0DPA => l0DPA.Value;
		/// <summary>
		/// Графа 0.В - Дата утверждения
		/// </summary>
		public IUiBindableControl L0DDA => l0DDA.Value;
		/// <summary>
		/// Графа 0.В - Автоматическая проверка трансзита
		/// </summary>
		public IUiBindableControl L0DAT => l0DAT.Value;
		/// <summary>
		///Кнопка открывает список привязанных пломб
		/// </summary>
		public IUiControl SealButton => sealButton.Value;

		/// <summary>
		/// Графа 52 - Номер предыдущей гарантии
		/// </summary>
		public IUiBindableControl D52NC_RN => d52NC_RN.Value;
		/// <summary>
		/// Графа 52 - Итоговая сумма гарантии
		/// </summary>
		public IUiBindableControl D52G => d52G.Value;
		/// <summary>
		/// Графа 52 - Код валюты гарантии
		/// </summary>
		public IUiBindableControl D52S => d52S.Value;
		/// <summary>
		/// Графа 52 - Заголовок графы PK
		/// </summary>
		public IUiControl D52PKCaption => d52PKCaption.Value;
		/// <summary>
		/// Графа 52 - Код ссылки для проверки сторонней гарантии по единому штампу (выпадающий список)
		/// </summary>
		public IUiBindableControl D52NC_PK => d52NC_PK.Value;
		/// <summary>
		/// Графа 52 - Заголовок графы N и PK
		/// </summary>
		public IUiControl D52NCaption => d52NCaption.Value;
		/// <summary>
		/// Графа 52 - Поле ссылки для проверки сторонней гарантии по единому штампу
		/// </summary>
		public IUiBindableControl D52N => d52N.Value;
		/// <summary>
		/// Графа 52 - Код типа гарантии
		/// </summary>
		public IUiBindableControl D52P => d52P.Value;

		/// <summary>
		/// Графа 53 - Код таможни, в которой хранится записанная в таможенной бухгалтерии гарантия
		/// </summary>
		public IUiBindableControl D53K => d53K.Value;
		/// <summary>
		/// Графа 54 - Место и дата
		/// </summary>
		public IUiBindableControl D54V => d54V.Value;
		/// <summary>
		/// Графа 54 - Дата размещения на хранение
		/// </summary>
		public IUiBindableControl D54D => d54D.Value;
		/// <summary>
		/// Графа 54 - Город размещения на хранение
		/// </summary>
		public IUiBindableControl D54AT => d54AT.Value;
		/// <summary>
		/// Графа 54 - Склад размещения на хранение
		/// </summary>
		public IUiBindableControl D54P => d54P.Value;
		/// <summary>
		/// Графа 54 - Улица размещения на хранение
		/// </summary>
		public IUiBindableControl D54A => d54A.Value;

		/// <summary>
		/// Графа 50: Кнопка заполнения из графы 2
		/// </summary>
		public IUiControl L2Button => l2Button.Value;

		/// <summary>
		/// Графа 50: Кнопка заполнения из графы 14
		/// </summary>
		public IUiControl L14Button => l14Button.Value;

		#endregion Controls properties

		/// <summary>
		/// Обновление связей ui-контролов и логики
		/// </summary>
		public void UpdateBindings()
		{
		}

		#endregion Iterface

		#region Overrides

		/// <summary>
		/// Инициализация контролов окна
		/// </summary>
		protected override void InitializeControls()
		{
			// The base initialization runs first. The code below mostly assigns factories, so few
			// controls exist until UpdateScreenElements at the end reads some of them.
			base.InitializeControls();

			var doc = DataSource.Document as BD.BDDocument;

			// L2Button
			l2Button = new Lazy<IUiControl>(() =>
				GetDocumentButton(Lang.GetString("FromL2"), () =>
				{
					// Copies block D02 into D50 with md set to false, then raises the document
					// state change so that dependent views refresh.
					DataSource.Bd.Header.D50.Fill(DataSource.Bd.Header.D02, md: false);
					OnDocumentStateChanged(this);
				}));

			// L14Button
			l14Button = new Lazy<IUiControl>(() =>
				GetDocumentButton(Lang.GetString("FromL14"), () =>
				{
					// Same as the D02 button, but copies from block D14.
					DataSource.Bd.Header.D50.Fill(DataSource.Bd.Header.D14, md: false);
					OnDocumentStateChanged(this);
				}));

			// D50
			d50 = new Lazy<CompanyInputControls<BD.BDDocument>>(() => {
				var result = new CompanyInputControls<BD.BDDocument>(DataSource.Header.D50, this);
				return result;
			});

			// D50Tir
			d50Tir = new Lazy<IUiBindableControl>(() =>
			{
				// The TIR box is visible only if D50R is editable. This is checked once, when the
				// box is created, and this class does not check it again.
				var result = GetDocumentTextBox(DataSource.Header.D50.D50TIR);
				if (result != null)
					result.Visible = DataSource.Header.D50.D50R.IsEditable;
				return result;
			});

			// D50Container
			d50Container = new Lazy<IUiControl>(() => {
				// A FocusContainer with a fixed 450 x 45 edit-mode size and AutoSize off, so the
				// two-row layout set below keeps its positions.
				var container = Factory.UserInterface.Containers.FocusContainer;
				container.BackColor = Color.White;
				container.HeightOfEditMode = 45;
				container.WidthOfEditMode = 450;
				container.AutoSize = false;

				// AutoSize is turned off before the widths are set so that the fixed widths of 150
				// and 110 are not replaced by automatic sizing.
				d50PEditCaptionBox.Value.AutoSize = false;
				d50P2EditCaptionBox.Value.AutoSize = false;

				d50PEditCaptionBox.Value.Width = 150;
				d50P2EditCaptionBox.Value.Width = 110;
				d50PEditCaptionBox.Value.BackColor = Color.White;
				d50P2EditCaptionBox.Value.BackColor = Color.White;
				// Row one holds the caption at (0,2) and the name text box at x 160. Row two holds
				// the position caption at (0,22) and its text box at (160,22). Each text box
				// caption uses the same localized string as the caption box beside it.
				d50PEditCaptionBox.Value.Location = new Point(0, 2);
				d50ATEditTextBox.Value.Location = new Point(160, 0);
				d50ATEditTextBox.Value.Caption = Lang.GetString("Pavadinimas/VardasPavarde");
				d50P2EditCaptionBox.Value.Location = new Point(0, 22);
				d50AT2EditTextBox.Value.Location = new Point(160, 22);
				d50AT2EditTextBox.Value.Caption = Lang.GetString("Pareigos");

				// The combined D50AT box is added as an ordinary control. The two caption and text
				// box pairs are registered as focus controls of the container.
				container.AddControl(d50AT.Value);

				container.AddFocusControl(d50PEditCaptionBox.Value);
				container.AddFocusControl(d50ATEditTextBox.Value);
				container.AddFocusControl(d50P2EditCaptionBox.Value);
				container.AddFocusControl(d50AT2EditTextBox.Value);

				// Leaving either part box runs SplitText, which rebuilds D50AT from D50AT1 and
				// D50AT2 and rebinds the combined box.
				d50ATEditTextBox.Value.Leave += SplitText;
				d50AT2EditTextBox.Value.Leave += SplitText;

				return container;
			});

			// D50AT
			d50AT = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Header.D50.D50AT, hMin: 10 , wDefault: 400));

			// D50ATEditTextBox
			d50ATEditTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Header.D50.D50AT1, wDefault: 300));

			// D50P2EditCaptionBox
			d50P2EditCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Pareigos"), hMin: 8, wDefault: 50));

			// D50AT2EditTextBox
			d50AT2EditTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Header.D50.D50AT2, wDefault: 300));

			// D50PEditCaptionBox
			d50PEditCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Pavadinimas/VardasPavarde"), hMin: 8, wDefault: 160));

			// D50V
			d50V = new Lazy<IUiBindableControl>(() =>
			{
				// Entering D50V also runs SplitText, so the combined D50AT value is rebuilt as
				// focus moves on from the edit boxes.
				var result = GetDocumentTextBox(DataSource.Header.D50.D50V);
				if (result != null)
					result.Enter += SplitText;
				return result;
			});

			// D50D
			d50D = new Lazy<IUiBindableControl>(() =>GetDocumentDateBox(DataSource.Header.D50.D50D, 10, 50, () => DataSource.Header.D50.D50R.IsEditable));

			// D51.1 - Отправление
			d511 = new Lazy<TransitOfficeInputControls<BD.BDDocument>>(() => new TransitOfficeInputControls<BD.BDDocument>(DataSource.Header.D51.D511, controller: this));

			// D51.2 - Отправление
			d512 = new Lazy<TransitOfficeInputControls<BD.BDDocument>>(() => new TransitOfficeInputControls<BD.BDDocument>(DataSource.Header.D51.D512, controller: this));

			// D51.3 - Отправление
			d513 = new Lazy<TransitOfficeInputControls<BD.BDDocument>>(() => new TransitOfficeInputControls<BD.BDDocument>(DataSource.Header.D51.D513, controller: this));

			// D51.4 - Отправление
			d514 = new Lazy<TransitOfficeInputControls<BD.BDDocument>>(() => new TransitOfficeInputControls<BD.BDDocument>(DataSource.Header.D51.D514, controller: this));

			// D51.5 - Отправление
			d515 = new Lazy<TransitOfficeInputControls<BD.BDDocument>>(() => new TransitOfficeInputControls<BD.BDDocument>(DataSource.Header.D51.D515, controller: this));

			// D51.6 - Отправление
			d516 = new Lazy<TransitOfficeInputControls<BD.BDDocument>>(() => new TransitOfficeInputControls<BD.BDDocument>(DataSource.Header.D51.D516, controller: this));

			// L0CNR
			l0CNR = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Header.L0.CustomsBDNumber));

			// L0DRE
			l0DRE = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(DataSource.Header.L0.L0DRE, readOnly: false));

			// L0DPS
			l0DPS = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(DataSource.Header.L0.L0DPS, readOnly: false));

			// L0DPA
			l0DPA = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(DataSource.Header.L0.L0DPA, readOnly: false));

			// L0DDA
			l0DDA = new Lazy<IUiBindableControl>(() => GetDocumentDateBox(DataSource.Header.L0.L0DDA, visible: () => DataSource.Header.L0.L0DDA.IsVisible));

			// L0DAT
			l0DAT = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Header.L0.L0DAT));

			// SealButton
			sealButton = new Lazy<IUiControl>(() =>
				GetDocumentButton(Lang.GetString("AddedSeals"),
				new Action(
					ShowSealsList)));

			// D52NC_RN
			d52NC_RN = new Lazy<IUiBindableControl>(() => {
				// The guarantee data form is reached by focusing this box. ShowD52DataForm checks
				// its own guards before opening the form.
				var result = GetDocumentTextBox(DataSource.Bd.Header.D52.D52NC_RN, hMin: 9);
				if (result != null) {
					result.GotFocus += ShowD52DataForm;
				};
				return result;
			});

            // This handler is attached directly to the data field rather than inside a Lazy, so
            // D52N is validated on every change even if its control is never created.
            DataSource.Bd.Header.D52.D52N.ValueChangedBeforeValidation += (sender, e) => DataSource.Bd.Header.D52.D52N.Validate();

			//  D52NCaption
			d52NCaption = new Lazy<IUiControl>(() =>
			{
				// The policy number caption is visible only when D001 is "TR". It starts dark
				// blue, and UpdateScreenElements later sets it to black or blue.
				var result = GetDocumentCaption(Lang.GetString("PolicyNo") + ":", hMin: 7, wDefault: 93, visible: () => DataSource.Bd.Header.D001.Value.Equals("TR"));
				result.ForeColor = Color.DarkBlue;
				return result;
			});

			// d52PKCaption
			d52PKCaption = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("PK") + ":", hMin: 7, wDefault: 17));

			// d52G
			d52G = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(DataSource.Bd.Header.D52.D52G, hMin: 9, readOnly: false));

			// d52S
			d52S = new Lazy<IUiBindableControl>(() => GetDocumentPicker(DataSource.Bd.Header.D52.D52S));

			// d52NC_PK
			d52NC_PK = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(DataSource.Bd.Header.D52.D52NC_PK, hMin: 9, readOnly: false));

			// d52N
			d52N = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(DataSource.Bd.Header.D52.D52N, hMin: 9, readOnly: false));

			// d52P
			d52P = new Lazy<IUiBindableControl>(() => GetDocumentPicker(DataSource.Bd.Header.D52.D52P));

			// D54V
			d54V = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Bd.Header.D54.D54V));

			// D54D
			d54D = new Lazy<IUiBindableControl>(() => GetDocumentDateBox(DataSource.Bd.Header.D54.D54D));

			// Attached directly to the data field: a new storage date in D54D revalidates block
			// D23 and raises the document state change, whether or not the D54D control exists.
			DataSource.Bd.Header.D54.D54D.ValueChangedBeforeValidation += (sender, e) => {
				DataSource.Bd.Header.D23.Validate(DataSource.Bd.Header.D23);
				OnDocumentStateChanged(this);
			};

			// D54AT
			d54AT = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Bd.Header.D54.D54AT));

			// D54P
			d54P = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Bd.Header.D54.D54P));

			// D54A
			d54A = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Bd.Header.D54.D54A));

			// D53K
			d53K = new Lazy<IUiBindableControl>(() => GetDocumentPicker(DataSource.Bd.Header.D53.D53K));

			// The first dependency pass. It reads SealButton, L2Button, L14Button, d52NCaption and
			// d50Container, so these lazies and the D50 parts the container pulls in are created
			// here.
			UpdateScreenElements();
		}

		/// <summary>
		/// Rebuilds the combined value through UpdateScreenElements first, then rebinds d50AT.
		/// Rebinding first would show the old combined text.
		/// </summary>
		private void SplitText(object sender, EventArgs e)
		{
			UpdateScreenElements();
			d50AT.Value.UpdateBinding();
		}

		private void ShowD52DataForm(object sender, EventArgs e)
		{
			// The form is skipped when D48SAR is set, or when it is already open and its own
			// activity has raised GotFocus again.
			if (((BD.BDDocument)DataSource.Document).Header.D48.D48SAR.Value || isGuaranteeWindowOpened)
				return;
			try
			{
				isGuaranteeWindowOpened = true;
				// If the box shows the localized "VARIOUS" text, the data field is disabled while
				// the form is open. After the form returns it is enabled again in every case.
				if (D52NC_RN.Text == Lang.GetString("VARIOUS")) {
					DataSource.Bd.Header.D52.D52NC_RN.IsEnabled = false;
				}
				((BD.BDDocument)DataSource.Document).ShowD52DataForm(new DataSourceEventArgs(DataSource.Bd.Header.D52, D52NC_RN.RectangleToForm));
				OnDocumentStateChanged(this);
				DataSource.Bd.Header.D52.D52NC_RN.IsEnabled = true;
				// Each guarantee control is rebound so that it shows the values the form may have
				// written. The null-conditional calls skip any control whose factory returned
				// null.
				D52NC_RN?.UpdateBinding();
				D52S?.UpdateBinding();
				D52NC_PK?.UpdateBinding();
				D52N?.UpdateBinding();
				D52G?.UpdateBinding();
				// Focus is passed to D52G through UiSystem.StartNew rather than by a direct call
				// inside this GotFocus handler.
				UiSystem.StartNew(() => D52G.Focus());
			}
			finally
			{
				// Cleared in finally, so the form can open again on a later focus even if showing
				// it threw.
				isGuaranteeWindowOpened = false;
			}
			// Runs after the flag is cleared. This refreshes the caption colour, which depends on
			// whether D52NC_RN has a value.
			UpdateScreenElements();
		}

		/// <summary>
		///  Вызывает  форму отображения списка привязанных пломб
		/// </summary>
		private void ShowSealsList()
		{
			// The factory builds a header list form over the seals in NctsMdasData, anchored at
			// the seal button's screen rectangle. It is initialized with the shared factory and
			// returned as an IUiForm.
			UiSystem.ShowDialog(() =>
			{
				var modelControlContainer = new BdHeaderListUiModelForm<BDHeaderListItem>(
				DataSource.Bd.Header,
				Lang.GetString("SealsList"),
				document => new BdSealsUiModelListDescriptor(document, DataSource.Bd.Header.NctsMdasData.Seals), this,
					SealButton.ScreenRectangle
			   );
				modelControlContainer.Initialize(UiSystem.Instance.Factory);

				return modelControlContainer.GetControl() as IUiForm;
			});
			// After ShowDialog returns, the registration time and place fields are made visible
			// and rebound, whatever their visibility was before.
			L0DPS.Visible = true;
			L0DPS.UpdateBinding();

			L0DPA.Visible = true;
			L0DPA.UpdateBinding();
		}

		/// <summary>
		/// Обновление логики зависимостей элементов экрана
		/// </summary>
		public override void UpdateScreenElements()
		{
			// The base dependency logic runs before the block 23 rules below.
			base.UpdateScreenElements();

			var header = DataSource.Bd.Header;
			// The seal button is shown for IE and IN document kinds, for EK when Ds4 is not 8, or
			// for ST and TR when D003 is set. Because && binds tighter than ||, the last clause is
			// (ST or TR) and D003. For example, TR with D003 false and a kind other than IE or IN
			// hides the button.
			if((DataSource.Bd.DocumentKind == BD.MuitineDocumentType.IE || DataSource.Bd.DocumentKind == BD.MuitineDocumentType.IN) || (header.D001 == "EK" && header.Ds4 != 8) || new[] { "ST", "TR" }.Contains(header.D001) && header.D003)
				SealButton.Visible = true;
			else
				SealButton.Visible = false;
			// 2 graf
			L2Button.Enabled = header.D02.IsEmpty == false;
			// 14 graf
			L14Button.Enabled = header.D14.IsEmpty == false;

			// Both fill buttons are visible only for EK and TR. Above, each is enabled only when
			// its source block is not empty.
			L2Button.Visible = new[] {"EK", "TR" }.Contains(header.D001);
			L14Button.Visible = new[] { "EK", "TR" }.Contains(header.D001);

			// The policy caption turns black once a previous guarantee number exists and stays
			// blue while that number is empty.
			if (!string.IsNullOrEmpty(DataSource.Bd.Header.D52.D52NC_RN)) d52NCaption.Value.ForeColor = Color.Black;
			else d52NCaption.Value.ForeColor = Color.Blue;

			// With D50AT2 filled, D50AT becomes "D50AT1/D50AT2", for example "Name" and "Manager"
			// give "Name/Manager". With D50AT2 empty, D50AT takes D50AT1 only if D50AT1 has
			// changed. Otherwise D50AT is left as it is.
			if(!string.IsNullOrEmpty(DataSource.Header.D50.D50AT2.Value))
			{
				DataSource.Header.D50.D50AT.Value = DataSource.Header.D50.D50AT1.Value + "/" + DataSource.Header.D50.D50AT2.Value;
			}
			else if(DataSource.Header.D50.D50AT1.IsChanged)
				DataSource.Header.D50.D50AT.Value = DataSource.Header.D50.D50AT1.Value;
			// The edit container follows the editability of the D50 entry in the Langel editor.
			// Reading it here creates the container and its parts if they do not exist yet.
			d50Container.Value.Visible = DataSource.LangelEditor.GetLangelInfo("D50").IsEditable;
		}

		#endregion Overrides
	}
}
