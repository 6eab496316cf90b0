using System;
using System.Drawing;
using System.Reflection;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A picker bound to a member of an object: an input, a button and the list of records the
	/// value is picked from. The list opens in the form GetPickerForm gives, or, when there is
	/// none, in a dialog holding the list of GetFilteredListDescriptor. The picked record's value
	/// (GetSelectedObjectValue) is written to the bound member.
	/// </summary>
	public abstract class UiModelPickerDescriptor : IUiModelMember
	{
		private object bindingObject;
		private string bindingMember;
		private object pickedRow;
		private bool isListShown;

		protected UiModelPickerDescriptor()
		{
			ClearSearchControlValueOnLeave = true;
			CanCreateNewRecord = true;
			IsQuickFilter = true;
		}

		public Factory Factory { get; private set; }

		public IUiPickerControl Control { get; private set; }

		/// <summary>
		/// The list of the filtered list control, once made.
		/// </summary>
		public UiModelBaseListDescriptor ListDescriptor { get; private set; }

		/// <summary>
		/// Gives the object to bind to from the data source the picker is reset to.
		/// </summary>
		public Func<object, object> BindingObjectGetter { get; set; }

		public bool AlwaysShowFullList { get; set; }
		public bool ClearSearchControlValueOnLeave { get; set; }
		public bool CanCreateNewRecord { get; set; }
		public bool IsQuickFilter { get; set; }
		public bool LetEmptyValue { get; set; }
		public virtual bool SkipShowList { get; set; }
		public virtual bool IgnoreListShow { get; set; }
		public virtual string DefaultFilter { get; set; }

		public object BindingObject => bindingObject;
		public string BindingMember => bindingMember;

		/// <summary>
		/// The record picked last.
		/// </summary>
		public object PickedRow
		{
			get { return pickedRow; }
			set
			{
				pickedRow = value;
				if (Control != null)
					Control.BindRecordValue = value;
			}
		}

		/// <summary>
		/// The value of the bound member.
		/// </summary>
		public object BindValue
		{
			get
			{
				if (bindingObject == null || string.IsNullOrEmpty(bindingMember))
					return null;
				return bindingObject.GetType().GetProperty(bindingMember, BindingFlags.Public | BindingFlags.Instance)?.GetValue(bindingObject, null);
			}
			set
			{
				PropertyInfo property = bindingObject?.GetType().GetProperty(bindingMember ?? "", BindingFlags.Public | BindingFlags.Instance);
				if (property == null || !property.CanWrite)
					return;
				Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				object converted = value;
				if (value != null && !target.IsInstanceOfType(value) && value is IConvertible)
					converted = Convert.ChangeType(value, target);
				property.SetValue(bindingObject, converted, null);
			}
		}

		/// <summary>
		/// The text of the picked record.
		/// </summary>
		public object BindTextValue => GetTextByPickedRow() ?? "";

		public virtual void Initialize(Factory factory)
		{
			Factory = factory;
		}

		/// <summary>
		/// Makes the picker control (once) from the input, value and button controls.
		/// </summary>
		public virtual IUiControl GetControl()
		{
			if (Control != null)
				return Control;
			IUiPickerControl control = GetPickerControl();
			control.Model = this;
			control.SetParts(GetSearchControl(), GetValueControl(), GetPickerButton());
			control.ShowListRequest += (sender, e) => ShowList();
			Control = control;
			if (bindingObject != null)
				Control.SetBinding(bindingObject, bindingMember);
			Control.BindRecordValue = pickedRow;
			AfterInitializeComponent();
			return Control;
		}

		protected virtual void AfterInitializeComponent()
		{
		}

		protected virtual IUiPickerControl GetPickerControl()
		{
			return Factory.UserInterface.Pickers.CustomFormPicker;
		}

		/// <summary>
		/// The input of the picker.
		/// </summary>
		public virtual IUiControl GetSearchControl()
		{
			IUiBindableTextBox textBox = Factory.UserInterface.TextBoxes.TextBox;
			if (bindingObject != null)
				textBox.SetBinding(bindingObject, bindingMember);
			return textBox;
		}

		/// <summary>
		/// The control showing the picked record's text beside the input; null shows none.
		/// </summary>
		public virtual IUiControl GetValueControl()
		{
			IUiBindableTextBox textBox = Factory.UserInterface.TextBoxes.ViewTextBox;
			textBox.Text = GetTextByPickedRow() ?? "";
			return textBox;
		}

		public virtual IUiControl GetPickerButton()
		{
			IUiButtonControl button = Factory.UserInterface.Buttons.Button;
			button.Text = "...";
			button.AutoSize = false;
			button.Size = new Size(24, 21);
			return button;
		}

		public virtual void SetBinding(object sourceObject, string sourceProperty)
		{
			bindingObject = sourceObject;
			bindingMember = sourceProperty;
			Control?.SetBinding(sourceObject, sourceProperty);
		}

		/// <summary>
		/// Binds to the object BindingObjectGetter gives for the new data source.
		/// </summary>
		public virtual void ResetBinding(object dataSource = null)
		{
			if (dataSource != null && BindingObjectGetter != null)
				SetBinding(BindingObjectGetter(dataSource), bindingMember);
			else
				Control?.UpdateBinding();
		}

		public virtual void WriteBinding()
		{
			Control?.WriteBinding();
		}

		public virtual void UpdateBinding()
		{
			Control?.UpdateBinding();
		}

		public virtual void BeforePickerFormShow()
		{
		}

		/// <summary>
		/// The form the list opens in; null opens the filtered list in a dialog.
		/// </summary>
		public virtual UiModelForm GetPickerForm(DataSourceEventArgs eventArgs)
		{
			return null;
		}

		/// <summary>
		/// The list of the records to pick from.
		/// </summary>
		protected virtual UiModelBaseListDescriptor GetFilteredListDescriptor()
		{
			return null;
		}

		/// <summary>
		/// A container holding the list of GetFilteredListDescriptor, in pick mode.
		/// </summary>
		public virtual IUiPickerContainer GetFilteredListControl()
		{
			UiModelBaseListDescriptor descriptor = GetFilteredListDescriptor();
			if (descriptor == null)
				return null;
			descriptor.PickerDescriptor = this;
			descriptor.IsChooseMode = true;
			descriptor.Behaviour = ListBehaviour.PickList;
			descriptor.GridContents.PickerModel = this;
			descriptor.GridContents.PickedRow = pickedRow;
			descriptor.Initialize(Factory);
			ListDescriptor = descriptor;
			IUiPickerContainer container = Factory.UserInterface.Pickers.PickerContainer;
			IUiControl list = descriptor.GetControl();
			list.UiDockStyle = UiDockStyle.DockFill;
			container.AddControl(list);
			return container;
		}

		/// <summary>
		/// Opens the list and takes the record picked in it.
		/// </summary>
		public void ShowList()
		{
			// One list at a time: a leave of the input queued as the list opens would open a second.
			// None for a picker closed with its window (a check queued it as the window closed).
			if (IgnoreListShow || Control == null || Control.IsDisposed || Control.ReadOnly || isListShown)
				return;
			BeforePickerFormShow();
			DataSourceEventArgs eventArgs = new DataSourceEventArgs(pickedRow as OrmEntityRowCore, Control.ScreenRectangle);
			UiModelForm pickerForm = GetPickerForm(eventArgs);
			if (pickerForm != null)
			{
				IUiForm form = pickerForm.GetControl() as IUiForm;
				isListShown = true;
				int result;
				try
				{
					result = form == null ? UiDialogResult.Cancel : form.UiShowDialog();
				}
				finally
				{
					isListShown = false;
				}
				// The form accepts a pick by closing with OK and leaving the record in DataSource; closed
				// unpicked, the next leave keeps the typed value (its check warns) and opens no list.
				if (result == UiDialogResult.OK && !eventArgs.Cancel && eventArgs.DataSource != null)
					LoadSelectedObject(eventArgs.DataSource);
				else
					SkipShowList = true;
				return;
			}

			IUiPickerContainer listControl = GetFilteredListControl();
			if (listControl == null)
				return;
			IUiForm dialog = Factory.UserInterface.Forms.ResizableDialogForm;
			dialog.Size = new Size(Math.Max(Control.Width, 500), 400);
			listControl.UiDockStyle = UiDockStyle.DockFill;
			dialog.AddControl(listControl);
			object chosen = null;
			ListDescriptor.RecordChooseEvent += (sender, e) =>
			{
				chosen = ListDescriptor.GridContents.SelectedRow?.Data;
				dialog.UiClose();
			};
			dialog.AdjustLocationByControlRectangle(Control.ScreenRectangle);
			dialog.UiShowDialog();
			if (chosen != null)
				LoadSelectedObject(chosen);
		}

		/// <summary>
		/// Takes the picked record: keeps it, writes its value to the bound member and shows it.
		/// </summary>
		public virtual void LoadSelectedObject(object pickedRow, bool isEmptyRowPossible = false)
		{
			if (pickedRow == null && !isEmptyRowPossible)
				return;
			PickedRow = pickedRow;
			BindValue = GetSelectedObjectValue();
			Control?.UpdateBinding();
			if (Control != null)
			{
				Control.OnValueChange();
				Control.PerformPick(pickedRow);
			}
		}

		/// <summary>
		/// The value of the picked record that is written to the bound member.
		/// </summary>
		public virtual object GetSelectedObjectValue()
		{
			return PickedRow;
		}

		/// <summary>
		/// The record with the key value, for showing a value typed in the input.
		/// </summary>
		public virtual object GetRecordByKey(object keyValue)
		{
			return null;
		}

		protected virtual string GetTextByPickedRow()
		{
			return PickedRow?.ToString();
		}
	}
}
