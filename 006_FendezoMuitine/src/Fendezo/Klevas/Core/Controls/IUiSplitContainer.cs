namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Two panels with a movable splitter between them.
	/// </summary>
	public interface IUiSplitContainer : IUiContainer
	{
		IUiElement UiPanel1 { get; set; }
		IUiElement UiPanel2 { get; set; }
		bool UiPanel1AutoScroll { get; set; }
		bool UiPanel2AutoScroll { get; set; }
		int Panel1MinSize { get; set; }
		int Panel2MinSize { get; set; }
		bool Panel1Collapsed { get; set; }
		bool Panel2Collapsed { get; set; }
		/// <summary>
		/// The panels lie one above the other.
		/// </summary>
		bool IsHorizontalOrientation { get; set; }
		/// <summary>
		/// The first panel keeps its size when the container is resized.
		/// </summary>
		bool IsFirstPanelFixed { get; set; }
		bool IsSplitterFixed { get; set; }
		int SplitterDistance { get; set; }
		/// <summary>
		/// Moves the splitter when the distance fits the container's size and the panels' minimum
		/// sizes; false when it did not.
		/// </summary>
		bool TrySetSplitterDistance(int distance);
	}
}
