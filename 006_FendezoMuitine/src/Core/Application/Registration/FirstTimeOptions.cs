namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Options picked with the version on the first run of a licence.
	/// </summary>
	public class FirstTimeOptions
	{
		public string DefaultApplicationUser { get; set; } = "";
	}
}
