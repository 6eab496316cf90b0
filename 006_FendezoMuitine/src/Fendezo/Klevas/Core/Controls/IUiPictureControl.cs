using System;
using Fendezo.Framework.Core.Controls;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A picture box.
	/// </summary>
	public interface IUiPictureControl : IUiBindableControl
	{
		UiPictureSizeMode UiPictureSizeMode { get; set; }
		/// <summary>
		/// Dragging from the picture starts a drag of what UiDragBeginned's handler gives.
		/// </summary>
		bool AllowDragDropItems { get; set; }
		bool AllowDrop { get; set; }
		event EventHandler<UiDragEventArgs> UiDragBeginned;
	}
}
