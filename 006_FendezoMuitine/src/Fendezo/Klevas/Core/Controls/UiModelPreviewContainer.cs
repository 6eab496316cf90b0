namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The panel the preview of a list's record is shown in.
	/// </summary>
	public class UiModelPreviewContainer
	{
		public UiModelPreviewContainer(IUiContainer control)
		{
			Control = control;
		}

		public IUiContainer Control { get; private set; }
	}
}
