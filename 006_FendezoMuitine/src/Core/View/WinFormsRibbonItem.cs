using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Base of the ribbon's items.
	/// </summary>
	public class WinFormsRibbonItem<TControl> : WinFormsControl<TControl>, IUiRibbonItem
		where TControl : Control
	{
		private UiRibbonElementSizeMode uiMaxSizeMode = UiRibbonElementSizeMode.Large;

		public WinFormsRibbonItem(TControl control) : base(control)
		{
		}

		/// <summary>
		/// A click on the ribbon leaves the focus where it was, so the document keeps its field
		/// (and its active good) while the command runs. (A drop-down item stays selectable: its
		/// menu item runs it by PerformClick.)
		/// </summary>
		internal static void TakeNoFocus(Control control)
		{
			typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { ControlStyles.Selectable, false });
		}

		public UiRibbonElementSizeMode UiMinSizeMode { get; set; }

		public UiRibbonElementSizeMode UiMaxSizeMode
		{
			get { return uiMaxSizeMode; }
			set
			{
				uiMaxSizeMode = value;
				OnSizeModeChanged();
			}
		}

		public Image SmallImage { get; set; }

		public Func<bool> IsEnabledGetter { get; set; }

		protected virtual void OnSizeModeChanged()
		{
		}
	}
}
