namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Result of LicenceManager.Check.
	/// </summary>
	public enum LicenceCheckResult
	{
		NotChecked,
		OK,
		CloseToExp,
		FinishingExp,
		Expired,
		LIMITED,
		NotFound,
		Refused,
		Cancelled
	}
}
