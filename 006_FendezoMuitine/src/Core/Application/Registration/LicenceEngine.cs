using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using muitine.server.Shared.Enums.CloudHasp;
using System;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Checks a licence where it is kept (HASP key or Muitine server) and holds what the check
	/// found.
	/// </summary>
	public abstract class LicenceEngine
	{
		protected LicenceEngine(MuitineEnvironment environment)
		{
			Environment = environment;
		}

		protected MuitineEnvironment Environment { get; }

		public string Id { get; protected set; } = "";

		public Signatures Signatures { get; set; } = Signatures.None;

		public Signatures ExpiringSignature { get; protected set; } = Signatures.None;

		public DateTime ExpirationDate { get; protected set; } = DateTime.MinValue;

		/// <summary>
		/// Result code of the last refused check.
		/// </summary>
		public ServiceResult ResultCode { get; protected set; } = ServiceResult.OK;

		public string Message { get; protected set; } = "";

		/// <summary>
		/// Returns true when the licence was found and accepted.
		/// </summary>
		public abstract bool Check(LicenceInfo info);

		public bool HasSignature(Signatures signature)
		{
			return signature != Signatures.None && Signatures.HasFlag(signature);
		}
	}
}
