using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A container of buttons.
	/// </summary>
	public interface IUiButtonContainerControl : IUiContainer
	{
		/// <summary>
		/// Adds a button with the text (and image, when given) that runs click.
		/// </summary>
		IUiControl AddButton(string text, EventHandler click, Image image);
	}
}
