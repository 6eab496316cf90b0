/*
 * Frameless popup that shows one MuitasTaxesFormItem: optional HTML requirements, the preference
 * caption, the formula, a table of tax components, the description, and Pasirinkti and Close
 * links. Initialize must run before GetControl because it stores the args and the item, and
 * GetControl must run before SetStyle because SetStyle reads the height of the link panel. The
 * caller learns the choice through IsPicked once the dialog closes.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Text;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Taxes {
	public class TaxesDetailsUiModelForm : UiModelForm {
		private DataSourceEventArgs eventArgs;
		private MuitasTaxesFormItem dataSource;
		private IUiInputContainer taxesTable;
		private int currentRow;
		private IUiContainer closeContainer;
		private bool isPicked = false;

		public TaxesDetailsUiModelForm() {
			UiFormStyle = UiFormStyle.ToolWindow | UiFormStyle.Frameless | UiFormStyle.NotResizeable;
			CloseOnEscape = true;
			SetFormCaption();
		}

		private void SetFormCaption() {
		}

		public void Initialize(Factory factory, DataSourceEventArgs eventArgs) {
			this.eventArgs = eventArgs;
			// The args report cancelled from the start, and AcceptAction sets this again, so the
			// choice is carried only by IsPicked.
			eventArgs.Cancel = true;
                        dataSource = eventArgs.DataSource as MuitasTaxesFormItem;

                        base.Initialize(factory);
		}

                /// <summary>
                /// Objektas
                /// </summary>
		public override IUiControl GetControl() {
			var form = base.GetControl() as IUiForm;
			form.BackColor = Color.White;
			form.AutoAdjustDimensions    = false;

			// Html

			var browser = Factory.UserInterface.WebBrowsers.WebBrowser;
			browser.ShortcutsEnabled = false;
			browser.UiDockStyle = UiDockStyle.Fill;

			var renderer = new TaxRequirementsHtmlViewRenderer(dataSource);
			// Result and RequirementsExists are read only after Run.
			renderer.Run();
			browser.DocumentText = renderer.Result;
			// This replaces the Fill docking set above, so the browser stacks at the top like the
			// other controls.
			browser.UiDockStyle = UiDockStyle.Top;

			var captionLabel            = Factory.UserInterface.TextBoxes.CaptionTextBox;

			captionLabel.Text           = $"{Lang.GetString("Preferencija")} {dataSource.Preferencija}";
			captionLabel.Font           = new Font(captionLabel.Font, FontStyle.Bold);
			captionLabel.ForeColor      = Color.Blue;
			captionLabel.UiDockStyle    = UiDockStyle.Top;

			var label                   = Factory.UserInterface.TextBoxes.MultilineLabel;
			label.Text                  = GetFormula();
			label.UiDockStyle           = UiDockStyle.Top;

			var pickLabel               = Factory.UserInterface.TextBoxes.CaptionTextBox;
			pickLabel.Text              = dataSource.Description;
			pickLabel.ForeColor         = Color.Gray;
			pickLabel.UiDockStyle       = UiDockStyle.Top;

			// Uzdarymo mygtukas
			form.AddControl(GetCloseButton());

			form.AddControl(pickLabel);
			form.AddControl(GetTaxesTable());
			form.AddControl(label);
			form.AddControl(captionLabel);
			
			// With no requirement text, the popup shows no browser area at all.
			if (renderer.RequirementsExists) form.AddControl(browser);

			return form;
		}

		/// <summary>
		/// Pajamu sudarymo lentele
		/// </summary>
		private IUiControl GetTaxesTable() {
			taxesTable                  = Factory.UserInterface.Containers.InputContainer;
			taxesTable.HasGridLines     = true;

			// Kadangi pirmas taskas papildomas 1 eile
			taxesTable.Initialize(dataSource.Components.Count + 1, 4);

			AddTableHeader(0, Lang.GetString("Kodas"), 100);
			AddTableHeader(1, Lang.GetString("Pagrindas"), 100);
			AddTableHeader(2, Lang.GetString("Norma"), 100);
			AddTableHeader(3, Lang.GetString("Suma"), 100);

		    // Row 0 is the header, and AddRow increments before each component is written, so the
		    // first component lands on row 1.
		    currentRow = 0;
			foreach (var item in dataSource.Components) {
				AddRow();
				AddTableDetail(0, item.Kodas);
				// The format prints at least one integer digit, no group separators and at most
				// two decimals, so 1234.5 shows as "1234.5" and 0.126 as "0.13"; Norma keeps up to
				// four decimals.
				AddTableDetail(1, item.Pagrindas.ToString("#######0.##"), true);
				AddTableDetail(2, item.Norma.ToString("#######0.####"), true);
				AddTableDetail(3, item.Suma.ToString("#######0.##"), true);
			}

			taxesTable.MaximumSize      = new Size(500, 500);
			taxesTable.UiDockStyle      = UiDockStyle.Top;

			return taxesTable;
		}

		/// <summary>
		/// Prideda eile
		/// </summary>
		private void AddRow() {
			currentRow++;
		}

		private void AddTableDetail(int index, string value, bool isRightAlign = false) {
			var label                   = Factory.UserInterface.TextBoxes.CaptionTextBox;
			label.Text                  = value;

			// Numeric cells are docked right so they line up on the right of their column.
			if (isRightAlign) label.UiDockStyle = UiDockStyle.Right;

			taxesTable.Set(label, index, currentRow);
		}

		private void AddTableHeader(int index, string value, int width = 0) {
			var label                   = Factory.UserInterface.TextBoxes.CaptionTextBox;
			label.Text                  = value;

			// A width of 0 leaves the column's style unchanged.
			if (width > 0)
				taxesTable.SetColumnStyle(index, UiColumnStyle.Absolute, width);

			taxesTable.Set(label, index, 0);
		}

		protected override async Task AcceptAction() {
			await base.AcceptAction();

			// Cancel is set to true again after the base accept.
			eventArgs.Cancel = true;
		}

		public bool IsPicked => isPicked;


		private IUiControl GetCloseButton() {
			var button = Factory.UserInterface.Buttons.Link;

			button.Text = Lang.GetString("Pasirinkti");
			button.Click += (sender, e) => {
				// The flag is set before Close so the caller can read it once the modal dialog
				// returns.
				isPicked = true;
				Close();
			};
			button.UiDockStyle = UiDockStyle.Right;

			var cancel                   = Factory.UserInterface.Buttons.Link;
			cancel.Text                  = Lang.GetString("Close");
			cancel.Click                += (sender, e) => Close();
 			cancel.UiDockStyle           = UiDockStyle.Right;

			closeContainer               = Factory.UserInterface.Containers.Panel;
		    closeContainer.AutoSize      = false;
		    // The panel keeps a fixed height of one link, so the two right-docked links share a
		    // single strip.
		    closeContainer.Height = cancel.Height;

			closeContainer.AddControl(button);
		    closeContainer.AddControl(cancel);

		    closeContainer.UiDockStyle   = UiDockStyle.Top;
			closeContainer.UiPadding     = new UiPadding(0, 0, 11, 0);

			// The Pasirinkti link is registered as the form's accept button.
			AcceptButton = button;

			return closeContainer;
		}

		private string GetFormula() {
			var str = new StringBuilder();

			// The verbatim string writes a literal backslash-b marker in front of the localized
			// formula heading.
			str.AppendFormat(@"\b{0}", Lang.GetString("Formule")).AppendLine();
			str.AppendLine(dataSource.Formule);

			return str.ToString();
		}

		public override void SetStyle(IUiForm form) {
			base.SetStyle(form);

			// The width comes from the row rectangle, and the height reaches the bottom of the
			// link panel built in GetControl.
			form.ClientSize = new Size(eventArgs.Area.Width, closeContainer.Bottom);
			form.MinimumSize = new Size(200, 30);

			if(eventArgs != null && !eventArgs.Area.IsEmpty) {
				// A zero-height rectangle on the row's bottom edge is the anchor; for an area of
				// (10, 40, 300×20) it starts at (10, 60) with a width of 300, which puts the popup
				// just below the row.
				var owner = new Rectangle(new Point(eventArgs.Area.Location.X, eventArgs.Area.Location.Y + eventArgs.Area.Height), new Size(eventArgs.Area.Width, 0));
				form.AdjustLocationByControlRectangle(owner);
			}
			else AutoCenter = true;
		}
	}
}
