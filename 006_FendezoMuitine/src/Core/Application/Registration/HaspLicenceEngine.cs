/*
 * Checks the licence against a key attached to this computer. It takes the registered IHaspClient,
 * or a new HaspClient when none is registered, and copies the found key's id, signatures and
 * expiry into the engine.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application.Hasp;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Licence kept on a HASP key attached to this computer.
	/// </summary>
	public class HaspLicenceEngine : LicenceEngine
	{
		public HaspLicenceEngine(MuitineEnvironment environment) : base(environment) { }

		public override bool Check(LicenceInfo info)
		{
			var client = (FendezoApplication.Services?.GetService(typeof(IHaspClient)) as IHaspClient) ?? new HaspClient();
			var key = client.FindKey();
			// With no key found the result is HaspNotFound, with no signatures and false; Id and
			// ExpirationDate keep their earlier values.
			if (key == null)
			{
				ResultCode = ServiceResult.HaspNotFound;
				Message = ResultCode.ToTitle();
				Signatures = muitine.server.Shared.Enums.CloudHasp.Signatures.None;
				return false;
			}

			Id = key.Id;
			Signatures = key.Signatures;
			ExpirationDate = key.ExpirationDate;
			// The whole signature set of the key is treated as expiring on the same date.
			ExpiringSignature = key.Signatures;
			ResultCode = ServiceResult.OK;
			return true;
		}
	}
}
