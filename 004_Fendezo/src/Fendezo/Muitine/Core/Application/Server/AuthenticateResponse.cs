/*
 * Holds the session data returned by the authenticate endpoints. MuitineServerClient keeps it as
 * Current: Token becomes Ticket and the Bearer header, Id becomes SessionId, and Username becomes
 * User.
 */
using System;
using muitine.server.Shared.Enums.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class AuthenticateResponse
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public bool IsAdministrator { get; set; }
        public string Version { get; set; }
        public string ApplicationId { get; set; }
        public string Token { get; set; }
        public bool MustActivate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public Signatures ExpiringSignature { get; set; }
        public Signatures Signatures { get; set; }
        public bool IsILIC { get; set; }
        public int PingTimerInterval { get; set; }
        public string WarehousesInfo { get; set; }
    }
}
