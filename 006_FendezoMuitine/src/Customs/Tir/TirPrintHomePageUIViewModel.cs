/*
 * Builds an editing screen for the home-page parameters of a TIR carnet document and prints the
 * carnet from it. The form takes the document's TirHomePageParameters row and builds a controller
 * over it. It then builds a descriptor that places the controller's controls at fixed pixel
 * positions. The controller creates each control lazily, bound to a field of that TirParameters
 * row. Its import button and font picker change the row or the text-box fonts, and raise
 * DocumentStateChanged, which the form turns into ControlsDispatcher.Update calls.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Tir.Print;
using System;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.Customs.Tir
{
	/// <summary>
	/// Controller, Descriptor and Form for TirPrintHomePage 
	/// </summary>
	#region TirPrintHomePageUiModelController
	public class TirPrintHomePageUiModelController : MuitineDocumentUiModelController<TirParameters>
	{
		/// <summary>
		/// Parameterless constructor assigns no dataSource here, while every control factory below
		/// reads dataSource when it is first evaluated.
		/// </summary>
		public TirPrintHomePageUiModelController()
		{
		}

		/// <summary>
		/// The cast throws InvalidCastException if dataEngine is an IOrmDataRow of another type;
		/// the typed dataSource field is what every control factory and FillFromTir use.
		/// </summary>
		public TirPrintHomePageUiModelController(Klevas.Core.Controls.Factory factory, Klevas.Core.Orm.IOrmDataRow dataEngine) : base(factory, dataEngine)
		{
			dataSource = (TirParameters)dataEngine;
		}

		#region Controls

		/// <summary>
		/// Each control sits behind a Lazy, so it is built on the first read of its property and
		/// the same instance is returned afterwards; reading any property before InitializeControls
		/// has run would dereference a null field.
		/// </summary>
		private Lazy<IUiControl> fromTirButton;
		public IUiControl FromTirButton => fromTirButton.Value;

		private Lazy<IUiControl> sriftasCaption;
		public IUiControl SriftasCaption => sriftasCaption.Value;

		private Lazy<IUiControl> sriftasPickerBox;
		public IUiControl SriftasPickerBox => sriftasPickerBox.Value;

		private Lazy<IUiControl> dateBeginCaption;
		public IUiControl DateBeginCaption => dateBeginCaption.Value;

		private Lazy<IUiControl> dateToTextBox;
		public IUiControl DateToTextBox => dateToTextBox.Value;
		
		private Lazy<IUiControl> dateCaptionBox;
		public IUiControl DateCaptionBox => dateCaptionBox.Value;
		
		private Lazy<IUiControl> tit06SCaptionBox;
		public IUiControl Tit06SCaptionBox => tit06SCaptionBox.Value;
		
		private Lazy<IUiControl> tit06STextBox;
		public IUiControl Tit06STextBox => tit06STextBox.Value;

		private Lazy<IUiControl> tit07SCaptionBox;
		public IUiControl Tit07SCaptionBox => tit07SCaptionBox.Value;

		private Lazy<IUiControl> tit07S1TextBox;
		public IUiControl Tit07S1TextBox => tit07S1TextBox.Value;

		private Lazy<IUiControl> tit07S2TextBox;
		public IUiControl Tit07S2TextBox => tit07S2TextBox.Value;

		private Lazy<IUiControl> regNumberTextBox;
		public IUiControl RegNumberTextBox => regNumberTextBox.Value;

		private Lazy<IUiControl> tit09NTextBox;
		public IUiControl Tit09NTextBox => tit09NTextBox.Value;

		private Lazy<IUiControl> tit10NTextBox;
		public IUiControl Tit10NTextBox => tit10NTextBox.Value;

		private Lazy<IUiControl> tit08Caption;
		public IUiControl Tit08Caption => tit08Caption.Value;
		private Lazy<IUiControl> tit09Caption;
		public IUiControl Tit09Caption => tit09Caption.Value;
		private Lazy<IUiControl> tit10Caption;
		public IUiControl Tit10Caption => tit10Caption.Value;
		private Lazy<IUiControl> tit11P1Caption;
		public IUiControl Tit11P1Caption => tit11P1Caption.Value;

		private Lazy<IUiControl> tit11P1TextBox;
		public IUiControl Tit11P1TextBox => tit11P1TextBox.Value;

		private Lazy<IUiControl> tit11P2TextBox;
		public IUiControl Tit11P2TextBox => tit11P2TextBox.Value;

		private Lazy<IUiControl> checkBeforePrintingWarning;
		public IUiControl CheckBeforePrintingWarning => checkBeforePrintingWarning.Value;


		#endregion Controls


		#region InitializeControls

		/// <summary>
		/// Only assigns factories and builds no control; each closure reads the dataSource field
		/// when first invoked, so the row present at that moment is the one bound.
		/// </summary>
		protected override void InitializeControls()
		{
			base.InitializeControls();

			fromTirButton = new Lazy<IUiControl>(() =>
			{
				// Clicking runs FillFromTir; TabStop is off so keyboard tabbing skips the button.
				var ret = GetDocumentButton(Lang.GetString("IkeltiDuomIsTIR"), () => FillFromTir());
				ret.TabStop = false;
				return ret;
			});

			sriftasCaption = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("SriftasTituliniameLape"));
				return ret;
			});
			sriftasPickerBox = new Lazy<IUiControl>(() =>
			{
				 
				// The font name is bound both on the picker model and on the control it returns,
				// and only the control's ValueChangedEvent is hooked to re-apply the font.
				var p = new FontUiModelPicker();
				p.SetBinding(dataSource, "Tir_FontName");
				p.Initialize(Factory);

				var ret = (IUiBindableControl)p.GetControl();
				ret.SetBinding(dataSource, "Tir_FontName");
				ret.ValueChangedEvent += Control_ValueChangedEvent;
				
				ret.Width = 200;
				ret.TabStop = false;
				return ret;
			});

			// Shown to the right of the date box (x 520 in the descriptor, right after the
			// 100-pixel-wide box at 420).
			dateBeginCaption = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("Imtinai"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			// Date box bound to Tit01D, laid out between DateCaptionBox and DateBeginCaption.
			dateToTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(dataSource.Tit01D));
			dateCaptionBox = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("GaliojaMIIsvykimoDataIki"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			tit06SCaptionBox = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("IsvykimoSalisYs"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			tit06STextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit06S, 0, 600, null));

			tit07SCaptionBox = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("PaskirtiesSalisYs"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			// Tit07S is split over two boxes: the first sits beside its caption, the second is a
			// full-width line beneath it.
			tit07S1TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit07S1, 0, 600, null));
			tit07S2TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit07S2, 0, 600, null));

			tit08Caption = new Lazy<IUiControl>(() =>
			{

				var ret = GetDocumentCaption(Lang.GetString("TransportoPriemonesRegNumeriai"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			regNumberTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit08N, 0, 600, null));

			tit09Caption = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("TransportoLiudijimoNumerisData"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			// Tit09N is the only text box given 10 and 0 instead of 0 and 600 for the two numeric
			// arguments of GetDocumentTextBox.
			tit09NTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit09N, 10, 0, null));

			tit10Caption = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("KonteinerioZymejimoNumeris"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			tit10NTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit10N, 0, 600, null));

			tit11P1Caption = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("KitosPastabos"));
				ret.ForeColor = Color.Blue;
				return ret;
			});
			// Tit11P is split like Tit07S, one box beside the caption and one on the next line.
			tit11P1TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit11P1, 0, 600, null));
			tit11P2TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Tit11P2, 0, 600, null));
			checkBeforePrintingWarning = new Lazy<IUiControl>(() =>
			{
				var ret = GetDocumentCaption(Lang.GetString("PatikrinkiteDuomenisPriesSpausdindami"));
				// Red, unlike the blue field captions, and placed last in the layout.
				ret.ForeColor = Color.Red;
				return ret;
			});

		}

		/// <summary>
		/// Builds one 11-point Font from the current Tir_FontName and assigns it to the nine date
		/// and text boxes, leaving captions unchanged; reading each property also creates any of
		/// those controls not yet built.
		/// </summary>
		private void Control_ValueChangedEvent(object sender)
		{
			Font selectedFont = new Font(DataSource.Tir_FontName, 11);

			this.DateToTextBox.Font = selectedFont;
			this.Tit06STextBox.Font = selectedFont;
			this.Tit07S1TextBox.Font = selectedFont;
			this.Tit07S2TextBox.Font = selectedFont;
			this.RegNumberTextBox.Font = selectedFont;
			this.Tit09NTextBox.Font = selectedFont;
			this.Tit10NTextBox.Font = selectedFont;
			this.Tit11P1TextBox.Font = selectedFont;
			this.Tit11P2TextBox.Font = selectedFont;
		}

		#endregion InitializeControls

		#region FillFromTir

		/// <summary>
		/// IkeltiTir returns a message string; null or empty counts as no message, anything else is
		/// shown as a warning. DocumentStateChanged is raised in both cases, so the form's
		/// ControlsDispatcher.Update runs even after a warning.
		/// </summary>
		private void FillFromTir()
		{
			string res = dataSource.IkeltiTir();
			if (!string.IsNullOrEmpty(res))
				UiWarnBox.Show(res, Lang.GetString("Testi"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
			OnDocumentStateChanged(this);
		}



		#endregion FillFromTir


	}
	#endregion TirPrintHomePageUiModelController

	#region TirPrintHomePageUiModelDescriptor
	/// <summary>
	/// Lays out the controller's controls; adding each one reads its property and so creates the
	/// Lazy control.
	/// </summary>
	public class TirPrintHomePageUiModelDescriptor : MuitineDocumentUiModelDescriptor<TirPrintHomePageUiModelController>
	{
		public TirPrintHomePageUiModelDescriptor(TirPrintHomePageUiModelController controller) : base(controller)
		{
		}

		public TirPrintHomePageUiModelDescriptor()
		{
		}

		/// <summary>
		/// Base components come first, then edit mode is forced on, then controls go in rows top to
		/// bottom: toolbar at y 2, date row at 42, then the country, vehicle, certificate,
		/// container and remarks rows.
		/// </summary>
		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			this.controller.IsEditMode = true;
			Add(controller.FromTirButton, new Rectangle(6, 2, 200, 21));
			Add(controller.SriftasCaption, new Rectangle(270, 2, 127, 21));
			Add(controller.SriftasPickerBox, new Rectangle(438, 4, 198, 21));

			// The date row places the caption at the left, the date box at x 420 and
			// DateBeginCaption at 520, directly after the box's 100-pixel width.
			Add(controller.DateCaptionBox,		new Rectangle(6,	42, 372, 21));
			Add(controller.DateToTextBox,		new Rectangle(420,  42, 100, 21));
			Add(controller.DateBeginCaption,	new Rectangle(520,	42, 42, 21));

			Add(controller.Tit06SCaptionBox,	new Rectangle(6,	81, 120, 19));
			Add(controller.Tit06STextBox,		new Rectangle(160,	81, 384, 21));

			Add(controller.Tit07SCaptionBox,	new Rectangle(6,	105, 126, 19));
			Add(controller.Tit07S1TextBox,		new Rectangle(160,	105, 366, 21));
			// Continuation boxes start at x 20 and span 550 pixels, under their caption rather
			// than beside it.
			Add(controller.Tit07S2TextBox,		new Rectangle(20,	132, 550, 21));

			Add(controller.Tit08Caption,		new Rectangle(6,	154, 312, 19));
			Add(controller.RegNumberTextBox,	new Rectangle(20,	172, 550, 21));

			Add(controller.Tit09Caption,		new Rectangle(6,	196, 426, 19));
			Add(controller.Tit09NTextBox,		new Rectangle(20,	214, 550, 21));

			Add(controller.Tit10Caption,		new Rectangle(6,	238, 246, 19));
			Add(controller.Tit10NTextBox,		new Rectangle(20,	256, 550, 21));

			Add(controller.Tit11P1Caption,		new Rectangle(6,	283, 108, 19));
			Add(controller.Tit11P1TextBox,		new Rectangle(135,	280, 526, 21));
			Add(controller.Tit11P2TextBox,		new Rectangle(20,	300, 622, 21));
			// Sits just below the last remarks box (300 + 21 = 321).
			Add(controller.CheckBeforePrintingWarning, new Rectangle(20,	321, 560, 21));
		}
	}
	#endregion TirPrintHomePageUiModelDescriptor

	

	#region TirPrintHomePageUiModelForm
	/// <summary>
	/// Hosts the controller and descriptor for one TIR document and prints it.
	/// </summary>
	public class TirPrintHomePageUiModelForm : MuitineDocumentUiModelForm
	{
		public TirPrintHomePageUiModelForm(TirPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
		{
		}

		public override string Title => "CARNET TIR";

		/// <summary>
		/// The `as` cast yields null for a document that is not a TirDocument, which then fails
		/// when TirHomePageParameters is read. The handler keeps the dispatcher in step with every
		/// state change, including the one FillFromTir raises.
		/// </summary>
		protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
		{
			var c = new TirPrintHomePageUiModelController(factory, (document as TirDocument).TirHomePageParameters);

			c.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
			c.IsEditMode = true;
			return c;
		}

		protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
		{
			return new TirPrintHomePageUiModelDescriptor(controller as TirPrintHomePageUiModelController);
		}

		/// <summary>
		/// Runs base reloading first, then subscribes ControlsDispatcher.Update to the current
		/// controller's DocumentStateChanged. It then forces one dispatcher update with true and
		/// refreshes the screen elements.
		/// </summary>
		protected override void AfterReloadControls()
		{
			base.AfterReloadControls();
			var c = Controller as TirPrintHomePageUiModelController;

			c.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
			ControlsDispatcher.Update(true);
			c.UpdateScreenElements();
		}

		/// <summary>
		/// The form is offered only when the dispatcher item already holds a data source.
		/// </summary>
		public override bool IsFormAvailable()
		{
			return this.DispacherItem.DataSource != null;
		}

		public override IUiControl GetControl()
		{
			var form = base.GetControl();
			form.BackColor = System.Drawing.Color.White;
			return form;
		}		
		/// <summary>
		/// Opens a modal dialog whose factory builds a TirPrintUiModelForm for the TirDocument
		/// owning the parameter row, with Print2ndSide set. The form is initialized with the
		/// factory before its control is requested and cast to IUiForm.
		/// </summary>
		public override void Print()
		{
			UiSystem.ShowDialog(() => { var form = new TirPrintUiModelForm((Controller.OrmDataRow as TirParameters).TirDocument, new TirDocumentPrintArgs((Controller.OrmDataRow as TirParameters).TirDocument) { Print2ndSide = true });
			form.Initialize(Factory); return form.GetControl() as IUiForm;
			});
		}

	}
	#endregion TirPrintHomePageUiModelForm
}
