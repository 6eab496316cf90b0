namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Base of the control factories.
	/// </summary>
	public abstract class FactoryBase
	{
	}
}
