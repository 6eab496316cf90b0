using System;
using System.ComponentModel;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A control whose value is bound to a member of an object.
	/// </summary>
	public interface IUiBindableControl : IUiControl, IBindable
	{
		object BindingObject { get; }
		string BindingMember { get; }
		/// <summary>
		/// When set, ResetBinding(dataSource) binds to the object this getter gives for dataSource.
		/// </summary>
		Func<object, object> BindingObjectGetter { get; set; }
		/// <summary>
		/// The value shown, converted to the bound member's type.
		/// </summary>
		object Value { get; set; }
		/// <summary>
		/// The same as Value: the value shown, for controls used without a binding.
		/// </summary>
		object BindValue { get; set; }
		string Caption { get; set; }
		int MaxLength { get; set; }
		bool ReadOnly { get; set; }
		/// <summary>
		/// Lets an empty text be written to the bound member as null.
		/// </summary>
		bool LetEmptyValue { get; set; }
		/// <summary>
		/// Enter moves the focus to the next control.
		/// </summary>
		bool SetNextFocusOnEnter { get; set; }
		/// <summary>
		/// The whole text is selected when the control gets the focus.
		/// </summary>
		bool SelectOnEntry { get; set; }

		/// <summary>
		/// Raised after the user's value has been written to the bound member.
		/// </summary>
		event ValueChangedDelegate ValueChangedEvent;
		/// <summary>
		/// Raised when the user changed the value, before it is validated and written.
		/// </summary>
		event EventHandler ValueChangedBeforeValidation;
		event EventHandler ValueChanged;
		event EventHandler GotFocus;
		/// <summary>
		/// Raised before the shown value is written to the bound member; Cancel keeps the focus in
		/// the control.
		/// </summary>
		event CancelEventHandler Validating;
		event EventHandler Validated;

		/// <summary>
		/// Binds to the same member of dataSource, when given, and shows its value again.
		/// </summary>
		void ResetBinding(object dataSource = null);
		/// <summary>
		/// Writes the shown value into the bound member.
		/// </summary>
		void WriteBinding();
		/// <summary>
		/// Writes the shown value into the bound member; false when the member refused it.
		/// </summary>
		bool Validate();
		/// <summary>
		/// For controls that pick a file: the file dialog's filter.
		/// </summary>
		void SetMask(string mask);
	}
}
