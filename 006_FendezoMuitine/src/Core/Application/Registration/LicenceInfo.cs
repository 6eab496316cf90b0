using Fendezo.Muitine.Core.Orm;
using Newtonsoft.Json;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Licence information kept on this computer: the picked version, its identifier and the
	/// Muitine server address.
	/// </summary>
	public class LicenceInfo : OrmEntityRow
	{
		public LicenceTypes Type { get; set; } = LicenceTypes.None;

		public string Id { get; set; } = "";

		public string ServerUrl { get; set; } = "";

		public bool ForbidAutomaticUpdate { get; set; }

		public FirstTimeOptions FirstTimeOptions { get; set; } = new FirstTimeOptions();

		/// <summary>
		/// True when the information was made on this start, that is no licence was saved before.
		/// </summary>
		[JsonIgnore]
		public bool IsFirstTime { get; set; }

		public void FillFrom(LicenceInfo other)
		{
			Type = other.Type;
			Id = other.Id;
			ServerUrl = other.ServerUrl;
			ForbidAutomaticUpdate = other.ForbidAutomaticUpdate;
			FirstTimeOptions = other.FirstTimeOptions ?? new FirstTimeOptions();
		}
	}
}
