namespace Fendezo.Klevas.Core.Controls.ActionManager
{
	/// <summary>
	/// Gives the descriptor that lays out the controls of one row's controller.
	/// </summary>
	public delegate IUiModelDescriptor UiModelDescriptorGetter(IUiModelController controller);
}
