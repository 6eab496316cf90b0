namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Picture boxes.
	/// </summary>
	public abstract class UiPicturesFactory
	{
		public abstract IUiPictureControl PictureBox { get; }
	}
}
