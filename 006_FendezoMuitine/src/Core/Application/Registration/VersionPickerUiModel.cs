/*
 * Builds the version picker: a combo box listing every licence type except None, bound to the Type
 * of the LicenceInfo being edited, plus a descriptor that places that one control. The controller
 * creates the control lazily inside InitializeControls, so VersionPicker can only be read after
 * initialization has run; the descriptor reads it in InitializeComponents.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Controller of the version picker: the licence version (LicenceInfo.Type) is chosen from a
	/// list of all versions.
	/// </summary>
	public class VersionPickerUiModelController : UiModelController<LicenceInfo>
	{
		private Lazy<UiModelControl> versionPicker;

		public UiModelControl VersionPicker => versionPicker.Value;

		public VersionPickerUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
		{
		}

		public VersionPickerUiModelController() { }

		protected override void InitializeControls()
		{
			base.InitializeControls();
			IsDatabaseRowEditMode = false;

			versionPicker = new Lazy<UiModelControl>(() =>
			{
				var items = Enum.GetValues(typeof(LicenceTypes)).Cast<LicenceTypes>()
					.Where(type => type != LicenceTypes.None)
					.Select(type => new EnumerationItem(type, sender => Lang.GetString(type.ToString())))
					.ToList();

				var picker = new EnumComboBoxUiModelPicker(items);
				picker.Initialize(Factory);
				// The binding writes the chosen item straight into DataSource.Type, and nameof
				// keeps the property name checked at compile time.
				picker.SetBinding(DataSource, nameof(DataSource.Type));
				IUiBindableControl pickerControl = picker.GetControl() as IUiBindableControl;
				pickerControl.Width = 300;
				return GetControl("VersionPicker", Lang.GetString("Versija"), pickerControl, pickerControl);
			});
		}
	}

	public class VersionPickerUiModelDescriptor : UiModelDescriptor<VersionPickerUiModelController>
	{
		public VersionPickerUiModelDescriptor(VersionPickerUiModelController controller) : base(controller)
		{
		}

		public VersionPickerUiModelDescriptor()
		{
		}

		protected override void InitializeComponents()
		{
			Add(controller.VersionPicker, false);
		}
	}
}
