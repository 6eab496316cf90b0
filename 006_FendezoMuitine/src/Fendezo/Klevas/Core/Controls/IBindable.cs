namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Something that shows a member of an object.
	/// </summary>
	public interface IBindable
	{
		void SetBinding(object bindingObject, string bindingMember);
		/// <summary>
		/// Reads the bound member again and shows its value.
		/// </summary>
		void UpdateBinding();
	}
}
