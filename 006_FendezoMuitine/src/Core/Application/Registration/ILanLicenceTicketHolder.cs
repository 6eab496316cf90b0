namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Licence engine that signs in to the Muitine server and holds its ticket.
	/// </summary>
	public interface ILanLicenceTicketHolder
	{
		string Ticket { get; }
	}
}
