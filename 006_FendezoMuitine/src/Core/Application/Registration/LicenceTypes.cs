namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Licence versions the user picks on the first run.
	/// </summary>
	public enum LicenceTypes
	{
		None,
		DEMO,
		INDIVIDUAL,
		Module,
		LAN,
		GLOBAL_LAN,
		Server,
		Edition_Server,
		Edition_ServerUnlimited,
		Company,
		CompanyCloud,
		MuitineOnlineUser,
		MuitineOnlineUserCatering,
		MDASAdmin,
		TestModuleAdmin
	}
}
