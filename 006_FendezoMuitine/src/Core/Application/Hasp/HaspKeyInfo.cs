using muitine.server.Shared.Enums.CloudHasp;
using System;

namespace Fendezo.Muitine.Core.Application.Hasp
{
	/// <summary>
	/// What a HASP key holds.
	/// </summary>
	public class HaspKeyInfo
	{
		public string Id { get; set; }
		public Signatures Signatures { get; set; }
		public DateTime ExpirationDate { get; set; }
	}
}
