namespace Fendezo.Muitine.Core.Application.Hasp
{
	/// <summary>
	/// Stand-in for the HASP dongle driver, which is a Windows-only device library: there is no
	/// dongle on this machine, so no key is ever found.
	/// </summary>
	public class HaspClient : IHaspClient
	{
		public HaspKeyInfo FindKey()
		{
			return null;
		}
	}
}
