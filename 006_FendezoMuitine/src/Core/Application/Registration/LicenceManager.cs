using Fendezo.Muitine.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Keeps the licence information of this computer and checks the licence it names.
	/// </summary>
	public class LicenceManager
	{
		public const string LicenceInfoFileName = "licence.json";

		/// <summary>
		/// Days before the expiry date from which the user is warned.
		/// </summary>
		public const int CloseToExpirationDays = 30;

		/// <summary>
		/// Days before the expiry date from which the warning is urgent.
		/// </summary>
		public const int FinishingExpirationDays = 7;

		private readonly MuitineEnvironment environment;

		public LicenceManager(MuitineEnvironment environment)
		{
			this.environment = environment;
		}

		public LicenceInfo LicenceInfo { get; private set; }

		public LicenceEngine LicenceEngine { get; private set; }

		public LicenceCheckResult LicenceCheckResult { get; private set; } = LicenceCheckResult.NotChecked;

		public LicenceTypes LicenceType => LicenceInfo?.Type ?? LicenceTypes.None;

		public string Id => LicenceEngine?.Id ?? LicenceInfo?.Id ?? "";

		public DateTime ExpirationDate => LicenceEngine?.ExpirationDate ?? DateTime.MinValue;

		public bool ForbidAutomaticUpdate => LicenceInfo?.ForbidAutomaticUpdate ?? false;

		/// <summary>
		/// Documents may be exported only while the licence is valid.
		/// </summary>
		public bool IsExportAllowed => IsValid && LicenceCheckResult != LicenceCheckResult.Expired && LicenceCheckResult != LicenceCheckResult.LIMITED;

		/// <summary>
		/// True when the last check accepted the licence (an expired licence still lets the program
		/// start).
		/// </summary>
		public bool IsValid =>
			LicenceCheckResult == LicenceCheckResult.OK ||
			LicenceCheckResult == LicenceCheckResult.CloseToExp ||
			LicenceCheckResult == LicenceCheckResult.FinishingExp ||
			LicenceCheckResult == LicenceCheckResult.Expired ||
			LicenceCheckResult == LicenceCheckResult.LIMITED;

		public string LicenceInfoPath => Path.Combine(environment.SystemDirectory, LicenceInfoFileName);

		/// <summary>
		/// Checks the licence. On the first run the user picks the version first. A cancelled pick
		/// throws OperationCanceledException, a licence that is not found or is refused throws
		/// ILICException; an accepted licence returns its expiry state.
		/// </summary>
		public LicenceCheckResult Check()
		{
			CheckLicence();
			ThrowIfNotValid();
			return LicenceCheckResult;
		}

		private void CheckLicence()
		{
			if (LicenceInfo == null) LoadLicenceInfo();

			if (LicenceInfo.IsFirstTime && LicenceInfo.Type == LicenceTypes.None)
			{
				if (!environment.RequestVersionChoose(LicenceInfo))
				{
					LicenceCheckResult = LicenceCheckResult.Cancelled;
					return;
				}
				SaveLicenceInfo();
				environment.RequestFirstTimeRun(LicenceInfo);
			}

			LicenceEngine = CreateEngine(LicenceInfo.Type);
			if (!LicenceEngine.Check(LicenceInfo))
			{
				LicenceCheckResult = LicenceEngine.ResultCode == ServiceResult.HaspNotFound || LicenceEngine.ResultCode == ServiceResult.LicenseNotFound
					? LicenceCheckResult.NotFound
					: LicenceCheckResult.Refused;
				return;
			}

			LicenceCheckResult = GetExpirationResult(LicenceEngine.ExpirationDate);
			if (LicenceType == LicenceTypes.DEMO && LicenceCheckResult == LicenceCheckResult.Expired)
				LicenceCheckResult = LicenceCheckResult.LIMITED;
		}

		/// <summary>
		/// Throws when the last check did not accept the licence.
		/// </summary>
		private void ThrowIfNotValid()
		{
			if (IsValid) return;

			if (LicenceCheckResult == LicenceCheckResult.Cancelled)
				throw new OperationCanceledException();

			var code = LicenceEngine?.ResultCode ?? ServiceResult.LicenseNotFound;
			if (code == ServiceResult.OK) code = ServiceResult.LicenseNotFound;
			throw new ILICException(code, LicenceEngine?.Message);
		}

		private static LicenceCheckResult GetExpirationResult(DateTime expirationDate)
		{
			var today = DateTime.Today;
			if (expirationDate.Date < today) return LicenceCheckResult.Expired;

			var daysLeft = (expirationDate.Date - today).TotalDays;
			if (daysLeft <= FinishingExpirationDays) return LicenceCheckResult.FinishingExp;
			if (daysLeft <= CloseToExpirationDays) return LicenceCheckResult.CloseToExp;
			return LicenceCheckResult.OK;
		}

		private LicenceEngine CreateEngine(LicenceTypes type)
		{
			switch (type)
			{
				case LicenceTypes.LAN:
				case LicenceTypes.GLOBAL_LAN:
				case LicenceTypes.Server:
				case LicenceTypes.Company:
				case LicenceTypes.CompanyCloud:
				case LicenceTypes.MuitineOnlineUser:
				case LicenceTypes.MuitineOnlineUserCatering:
					return new ServerLicenceEngine(environment);
				default:
					return new HaspLicenceEngine(environment);
			}
		}

		private void LoadLicenceInfo()
		{
			var path = LicenceInfoPath;
			var saved = File.Exists(path) ? JsonConvert.DeserializeObject<LicenceInfo>(File.ReadAllText(path)) : null;

			if (LicenceInfo == null) LicenceInfo = new LicenceInfo { EnvironmentCore = environment };
			if (saved == null)
			{
				LicenceInfo.FillFrom(new LicenceInfo());
				LicenceInfo.IsFirstTime = true;
			}
			else
			{
				LicenceInfo.FillFrom(saved);
				LicenceInfo.IsFirstTime = false;
			}
		}

		public void SaveLicenceInfo()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(LicenceInfoPath));
			var data = new { LicenceInfo.Type, LicenceInfo.Id, LicenceInfo.ServerUrl, LicenceInfo.ForbidAutomaticUpdate, LicenceInfo.FirstTimeOptions };
			File.WriteAllText(LicenceInfoPath, JsonConvert.SerializeObject(data, Formatting.Indented));
		}

		/// <summary>
		/// Deletes the saved licence information; the next start asks for the version again.
		/// </summary>
		public void RemoveLicenceInfo()
		{
			if (File.Exists(LicenceInfoPath)) File.Delete(LicenceInfoPath);

			LicenceInfo = null;
			LicenceEngine = null;
			LicenceCheckResult = LicenceCheckResult.NotChecked;
		}

		/// <summary>
		/// Reads the saved information again and checks the licence with it, e.g. after the server
		/// address was changed.
		/// </summary>
		public async Task RefreshLicenceInfo()
		{
			await Task.Run(() =>
			{
				LoadLicenceInfo();
				Check();
			});
		}
	}
}
