namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Anything placed on screen: a control, or a model that makes one.
	/// </summary>
	public interface IUiElement : IUiModelMember
	{
		UiDockStyle UiDockStyle { get; set; }
		/// <summary>
		/// The element grows and shrinks with the width of its container.
		/// </summary>
		bool Resizable { get; set; }
	}
}
