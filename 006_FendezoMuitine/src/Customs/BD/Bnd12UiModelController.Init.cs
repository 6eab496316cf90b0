/*
 * Builds the controls for the header part of a BD document screen and wires their handlers.
 * InitializeControls first runs the base setup, then gives each backing field a Lazy factory. A
 * control is created and configured only when its public property is first read, and the same
 * instance is returned after that. The button and validation handlers open the DTAR or
 * additional-data editors, then raise a document state change so the screen refreshes.
 * InitializeControls must run before any property is read, because until then the Lazy fields are
 * null.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Dtar;
using System;
using System.Linq;

namespace Fendezo.Muitine.Customs.Bd
{
	public partial class Bnd12UiModelController : BdDocumentPartUiModelController<BDDocument>
	{
		private Lazy<IUiBindableControl> d011Picker;
		public IUiBindableControl D011Picker => d011Picker.Value;

		private Lazy<IUiBindableControl> d012Picker;
		public IUiBindableControl D012Picker => d012Picker.Value;

		private Lazy<IUiBindableControl> d013Picker;
		public IUiBindableControl D013Picker => d013Picker.Value;

		private Lazy<IUiBindableControl> dTIRDate;
		public IUiBindableControl DTIRDate => dTIRDate.Value;

		private Lazy<IUiControl> tIRDateCaption;
		public IUiControl TIRDateCaption => tIRDateCaption.Value;

		private Lazy<IUiBindableControl> l0AnTextBox;
		public IUiBindableControl L0ANTextBox => l0AnTextBox.Value;

		private Lazy<IUiBindableControl> l0AdTextBox;
		public IUiBindableControl L0ADTextBox => l0AdTextBox.Value;

		private Lazy<IUiBindableControl> l0AdDateBox;
		public IUiBindableControl L0ADDateBox => l0AdDateBox.Value;

		private Lazy<IUiBindableControl> l0AmPicker;
		public IUiBindableControl L0AMPicker => l0AmPicker.Value;

		private Lazy<IUiBindableControl> d031TextBox;
		public IUiBindableControl D031TextBox => d031TextBox.Value;

		private Lazy<IUiBindableControl> d032TextBox;
		public IUiBindableControl D032TextBox => d032TextBox.Value;

		private Lazy<IUiBindableControl> d04IntegerTextBox;
		public IUiBindableControl D04IntegerTextBox => d04IntegerTextBox.Value;

		private Lazy<IUiBindableControl> d05IntegerTextBox;
		public IUiBindableControl D05IntegerTextBox => d05IntegerTextBox.Value;

		private Lazy<IUiBindableControl> d06IntegerTextBox;
		public IUiBindableControl D06IntegerTextBox => d06IntegerTextBox.Value;

		private Lazy<IUiControl> pinTextBox;
		public IUiControl PinTextBox => pinTextBox.Value;

		private Lazy<IUiBindableControl> d07TextBox;
		public IUiBindableControl D07TextBox => d07TextBox.Value;

		private Lazy<IUiControl> additionalDataButton;
		public IUiControl AdditionalDataButton => additionalDataButton.Value;

		private Lazy<IUiControl> dtarEditButton;
		public IUiControl DtarEditButton => dtarEditButton.Value;

		private Lazy<IUiControl> ypatAplPicker;
		public IUiControl YpatAplPicker => ypatAplPicker.Value;

		protected override void InitializeControls()
		{
			base.InitializeControls();
			// Every factory below closes over this header object, so each control binds to the
			// header that was current when initialization ran.
			var header = dataSource.Header;

			d011Picker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(header.D01.D011));
			d012Picker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(header.D01.D012));

			d013Picker = new Lazy<IUiBindableControl>(() =>
			{
				var item = GetDocumentPicker(header.D01.D013);
				// The null check shows the picker may not exist, so the validating handler is
				// attached only when a control was returned.
				if (item != null)
					item.Validating += OnD013PickerValidating;
				return item;
			});

			dTIRDate = new Lazy<IUiBindableControl>(() =>
			{
				var result = GetDocumentDateBox(header.NctsMdasData.Skolmuit_d);
				// Keeps the existing font family and changes only the size, to 10 points.
				result.Font = new System.Drawing.Font(result.Font.FontFamily, 10.0F);
				return result;
			});

			tIRDateCaption = new Lazy<IUiControl>(() => {

				var result = GetLabelControl(Lang.GetString("TIRKnygelesGalopjimoData"));
				result.ForeColor = System.Drawing.Color.DarkGreen;
				return result;
			});

			l0AnTextBox = new Lazy<IUiBindableControl>(() =>
			{
				var result = GetDocumentTextBox(header.L0.L0AN);
				result.ReadOnly = true;
				result.BackColor = DisabledBackColor;
				return result;
			});

			l0AdTextBox = new Lazy<IUiBindableControl>(() =>
			{
				// Binds to the computed CustomsCheckDateString property of L0 rather than to a
				// document field, and leaves the box disabled so it is display-only.
				var result = GetBindableControl(header.L0, nameof(header.L0.CustomsCheckDateString), () => Factory.UserInterface.TextBoxes.TextBox);
				result.Enabled = false;
				result.BackColor = DisabledBackColor;
				return result;
			});

			// IsVisible is cleared before the box is built, and the visibility delegate reads that
			// same flag, so the box starts hidden and shows only while the flag is true.
			l0AdDateBox = new Lazy<IUiBindableControl>(() => { header.L0.L0AD.IsVisible = false; var result = GetDocumentDateBox(header.L0.L0AD, 10, 80, () => header.L0.L0AD.IsVisible); result.BackColor = DisabledBackColor; return result; });

			l0AmPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(header.L0.L0AM));

			d031TextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(header.D03.D031));

			d032TextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(header.D03.D032));

			d04IntegerTextBox = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(header.D04));

			d05IntegerTextBox = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(header.D05));

			d06IntegerTextBox = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(header.D06));

			d07TextBox = new Lazy<IUiBindableControl>(() => { var result = GetBindableControl(header.D07.RegistrationNumber, nameof(header.D07.RegistrationNumber.Value), () => Factory.UserInterface.TextBoxes.TextBox); result.ReadOnly = true; result.BackColor = DisabledBackColor; return result; });

			// The caption text is computed once, on first access, so later changes to
			// IsMadeSVSSoftware or CCCloudPin do not change the displayed text.
			pinTextBox= new Lazy<IUiControl>(() => GetDocumentCaption(this.dataSource.IsMadeSVSSoftware ? "SVS" : $"CC PIN: { header.CCCloudPin }"));

			additionalDataButton = new Lazy<IUiControl>(() =>
			{
				int width = 96;
					
				var btn = CreateButton(Lang.GetString("MdasB"), () => OnMdasBbuttonClick(), width);
				btn.Enabled = true;

				// D001 "TR" relabels the button, "ST" hides it, and any other value keeps the
				// MdasB caption; the click action is the same in every case.
				if (header.D001.Value == "TR")
					btn.Text = Lang.GetString("NtksB");
				else if (header.D001.Value == "ST") {
					btn.Visible = false;
				}
		
				return btn;
			});

			dtarEditButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("DTAR"), DtarButtonClick, new System.Drawing.Size(49,19)));

			ypatAplPicker = new Lazy<IUiControl>(() => GetDocumentPicker(header.NctsMdasData.YPAT_APL, 0, 40));

		}

		private async void DtarButtonClick()
		{
			try
			{
				// Looks up the DTAR head among the documents of the dispatcher that owns this
				// button; the first item of type DtarHeadUiDispatcherItem is used.
				var uiItem = GetUiDispatcherItem(DtarEditButton)?.UiDispatcher?.Documents?.FirstOrDefault(item => item is DtarHeadUiDispatcherItem);
				var item = uiItem?.DataSource as DtarHead;
				var args = new System.ComponentModel.CancelEventArgs();
				await (item?.EditDtarHead(args, DtarEditButton.ScreenRectangle));

				// If the editor sets Cancel, the method returns before the after-save step and
				// without raising a state change.
				if (args.Cancel)
					return;

				await (item?.DtarHeadAfterSave(uiItem));

				OnDocumentStateChanged(this);
			}
			catch (Exception ex)
			{
				// The method is async void, so this catch is the only place its errors are
				// handled; they are shown to the user instead of propagating.
				UiExceptionBox.Show(ex);
			}
		}

		private void OnMdasBbuttonClick()
		{
			(dataSource.Document as BDDocument).BdAdditionalDataEdit();

			// After the editor closes, focus moves past the button, the state change is raised,
			// and then the items that depend on D50 are updated.
			AdditionalDataButton.SelectNext();
			OnDocumentStateChanged(this);
			this.dataSource.Header.D50.UpdateDependantItems();
		}

		private void OnD013PickerValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Queues the refresh instead of running it inside the validating handler.
			// UpdateScreenElements recomputes DTIRDate visibility from the new D013 value, and
			// focus jumps to the date only if it became visible, for example on a TR document with
			// TIR.
			UiSystem.StartNew(() => 
			{
				UpdateScreenElements();
				if (DTIRDate.Visible)
					DTIRDate.Focus();
			});
		}
	}
}
