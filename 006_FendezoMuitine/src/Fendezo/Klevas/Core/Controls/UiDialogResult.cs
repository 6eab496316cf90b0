using System;
using System.Windows.Forms;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The result of a dialog or warning box: the number of the button pressed, the first being 1
	/// (OK, Yes), the second 2 (Cancel, No). It converts to int, and a Windows Forms DialogResult
	/// converts to it, so it compares with both.
	/// </summary>
	public struct UiDialogResult : IEquatable<UiDialogResult>
	{
		public static readonly UiDialogResult None = new UiDialogResult(0);
		public static readonly UiDialogResult OK = new UiDialogResult(1);
		public static readonly UiDialogResult Yes = new UiDialogResult(1);
		public static readonly UiDialogResult Cancel = new UiDialogResult(2);
		public static readonly UiDialogResult No = new UiDialogResult(2);

		private readonly int value;

		public UiDialogResult(int value)
		{
			this.value = value;
		}

		public int Value { get { return value; } }

		public static implicit operator int(UiDialogResult result)
		{
			return result.value;
		}

		public static implicit operator UiDialogResult(DialogResult result)
		{
			switch (result)
			{
				case DialogResult.None:
					return None;
				case DialogResult.OK:
				case DialogResult.Yes:
					return OK;
				case DialogResult.Cancel:
				case DialogResult.No:
					return Cancel;
				default:
					return new UiDialogResult((int)result);
			}
		}

		/// <summary>
		/// True when the dialog was not accepted (its result is not 1).
		/// </summary>
		public static bool operator !(UiDialogResult result)
		{
			return result.value != 1;
		}

		public static bool operator ==(UiDialogResult left, UiDialogResult right)
		{
			return left.value == right.value;
		}

		public static bool operator !=(UiDialogResult left, UiDialogResult right)
		{
			return left.value != right.value;
		}

		public bool Equals(UiDialogResult other)
		{
			return value == other.value;
		}

		public override bool Equals(object obj)
		{
			return obj is UiDialogResult && Equals((UiDialogResult)obj);
		}

		public override int GetHashCode()
		{
			return value;
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
