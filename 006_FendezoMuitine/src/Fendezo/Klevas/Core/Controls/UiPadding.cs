using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Space inside (padding) or around (margin) a control, in pixels. A padding read from a
	/// control writes every change back to that control.
	/// </summary>
	public class UiPadding
	{
		private int left;
		private int top;
		private int right;
		private int bottom;
		private Action<UiPadding> changed;

		public UiPadding(int all) : this(all, all, all, all)
		{
		}

		public UiPadding(int left, int top, int right, int bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		public int Left
		{
			get { return left; }
			set { left = value; OnChanged(); }
		}

		public int Top
		{
			get { return top; }
			set { top = value; OnChanged(); }
		}

		public int Right
		{
			get { return right; }
			set { right = value; OnChanged(); }
		}

		public int Bottom
		{
			get { return bottom; }
			set { bottom = value; OnChanged(); }
		}

		/// <summary>
		/// Sets the four sides to the same value.
		/// </summary>
		public void All(int value)
		{
			left = top = right = bottom = value;
			OnChanged();
		}

		/// <summary>
		/// Ties the padding to the control it was read from.
		/// </summary>
		internal UiPadding WithOwner(Action<UiPadding> changed)
		{
			this.changed = changed;
			return this;
		}

		private void OnChanged()
		{
			changed?.Invoke(this);
		}
	}
}
