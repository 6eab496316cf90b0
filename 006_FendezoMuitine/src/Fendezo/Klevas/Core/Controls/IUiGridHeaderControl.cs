using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A strip above or below a list: a caption, the toolbar buttons chosen by ToolbarControls and
	/// buttons a descriptor adds; the buttons ask the list for their actions through the events.
	/// </summary>
	public interface IUiGridHeaderControl : IUiControl
	{
		QueryToolbarControls ToolbarControls { get; set; }

		bool IsEditMode { get; set; }

		IUiControl AddStripButton(Image image, EventHandler click, string toolTip);

		/// <summary>
		/// Shows the buttons again as ToolbarControls and the list's state ask.
		/// </summary>
		void PerformRefreshControls();

		/// <summary>
		/// Places a control (a ribbon) in the strip.
		/// </summary>
		void AddControl(IUiControl control);

		void PerformNewRecord();
		void PerformCloneRecord();
		void PerformEditRecord();
		void PerformDeleteRecord();
		void PerformRefreshData();

		event EventHandler NewRecordClick;
		event EventHandler CloneRecordClick;
		event EventHandler EditRecordClick;
		event EventHandler DeleteRecordClick;
		event EventHandler RefreshClick;
		event EventHandler ChooseClick;
		event EventHandler CloseClick;
		event EventHandler<string> SearchTextChanged;
	}
}
