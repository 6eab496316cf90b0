namespace Fendezo.Muitine.Core.Application.Hasp
{
	/// <summary>
	/// Access to the HASP licence key.
	/// </summary>
	public interface IHaspClient
	{
		/// <summary>
		/// Reads the licence key; null when no key is attached.
		/// </summary>
		HaspKeyInfo FindKey();
	}
}
