using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Activation code of a cloud licence, entered in CloudHaspActivationUiModelForm.
	/// </summary>
	public class CloudHaspActivationData : OrmEntityRow
	{
		public string ActivationCode { get; set; } = "";

		public string ILICId { get; set; } = "";
	}
}
