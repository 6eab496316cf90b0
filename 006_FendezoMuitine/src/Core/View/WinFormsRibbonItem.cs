using System;
using System.Drawing;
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
