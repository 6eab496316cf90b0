/*
 * Login, CheckConnectionValid and Activate each post this body, and each of them fills only some
 * of its fields.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public class AuthenticateRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsExclusive { get; set; }
        public bool IsILIC { get; set; }
        public string ActivationCode { get; set; }
        public bool ForceLogin { get; set; }
    }
}
