/*
 * Checks a licence with the licence service and copies what the service grants into the engine's
 * state. Check asks the service once. For a company cloud licence reported as not found, it asks
 * the environment for an activation code, sends an activation with it and checks again, so the
 * second check alone decides. Success fills Id, Ticket, signatures and expiry from the response,
 * and every failure goes through Refuse, which clears the ticket and signatures. The service comes
 * from the application's service container when one is registered; otherwise a new HTTP client is
 * built.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using Fendezo.Muitine.Core.Application.ServiceImplementations;
using muitine.server.Shared.Services.CloudHasp;
using System.Net.Http;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Licence kept by the Muitine server (LAN, company and cloud licences). A cloud licence that
	/// the server does not know yet is activated with the code the user enters.
	/// </summary>
	public class ServerLicenceEngine : LicenceEngine, ILanLicenceTicketHolder
	{
		public ServerLicenceEngine(MuitineEnvironment environment) : base(environment) { }

		/// <summary>
		/// Set by a successful check and cleared by every refusal.
		/// </summary>
		public string Ticket { get; private set; }

		public override bool Check(LicenceInfo info)
		{
			var service = GetService();
			var request = new ILICRequest { ILICId = info.Id, Licence = new LicenceData { ILICId = info.Id } };

			// The async call runs on the thread pool and is waited for there, so its continuation
			// does not need the calling thread.
			var response = Task.Run(() => service.Check(request)).GetAwaiter().GetResult();

			if (!response.IsSuccess && info.Type == LicenceTypes.CompanyCloud &&
				(response.ResultCode == ServiceResult.LicenseNotFound || response.ResultCode == ServiceResult.MigrateLicenseNotFound))
			{
				var activationData = new CloudHaspActivationData { ILICId = info.Id, EnvironmentCore = Environment };
				if (!Environment.RequestCloudHaspActivation(activationData))
					return Refuse(response);

				// The code goes on the same request, so the second check carries it too. The
				// activation's own response is not read; the check that follows decides.
				request.Pin = activationData.ActivationCode;
				Task.Run(() => service.Activate(request)).GetAwaiter().GetResult();
				response = Task.Run(() => service.Check(request)).GetAwaiter().GetResult();
			}

			if (!response.IsSuccess) return Refuse(response);

			var licence = response.Licence ?? new LicenceData();
			// An empty ILICId in the reply keeps the id the caller asked about.
			Id = string.IsNullOrEmpty(licence.ILICId) ? info.Id : licence.ILICId;
			Ticket = response.Ticket;
			Signatures = licence.Signatures == null ? muitine.server.Shared.Enums.CloudHasp.Signatures.None : licence.GetFlatSignatures();
			ExpirationDate = licence.ExpirationDate;
			ExpiringSignature = licence.ExpiringSignature?.Signature ?? muitine.server.Shared.Enums.CloudHasp.Signatures.None;
			ResultCode = ServiceResult.OK;
			return true;
		}

		private bool Refuse(ILICResponse response)
		{
			ResultCode = response.ResultCode;
			Message = string.IsNullOrEmpty(response.Message) ? response.ResultCode.ToTitle() : response.Message;
			Signatures = muitine.server.Shared.Enums.CloudHasp.Signatures.None;
			Ticket = null;
			return false;
		}

		private static IILICService GetService()
		{
			var service = FendezoApplication.Services?.GetService(typeof(IILICService)) as IILICService;
			if (service != null) return service;

			return new ILICServiceClient(new MuitineServerClient(new HttpClient()), new ILICAppSettingsService());
		}
	}
}
