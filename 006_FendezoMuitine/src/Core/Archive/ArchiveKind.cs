/*
 * Archive enumerations: ArchiveKind numbers the archivable document kinds explicitly from 0 to 22,
 * ArchiveLauncherMode gives three launcher modes, and ArchiveMode gives three archive scopes.
 */
namespace Fendezo.Muitine.Core.Archive
{
	/// <summary>
	/// Archyvuojamų dokumentų sąrašas 
	/// </summary>
	public enum ArchiveKind
	{
		/// <summary>
		/// None is 0, which is the default value of an unset ArchiveKind.
		/// </summary>
		None = 0,
		Bd = 1,
		Bdk = 2,
		BdkLaikina = 3,
		Tir = 4,
		Cmr = 5,
		Eur1 = 6,
		Air = 7,
		Smgs = 8,
		EmVartai = 9,
		IgaliotasGavejas = 10,
		H6 = 11,
		H7 = 12,
		StorageHead = 13,
		StorageDetail = 14,
		StorageDocuments = 15,
		ReleaseHead = 16,
		ReleaseDetail = 17,
		DtarHead = 18,
		DtarDetail = 19,
		Atr = 20,
		Aps = 21,
		Cle = 22
	}

	public enum ArchiveLauncherMode
	{
		ShowForm,
		Startup,
		Shutdown
	}

	public enum ArchiveMode
	{
		All,
		Clone,
		CloneCurrentPackage
	}
}
