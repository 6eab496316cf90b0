/*
 * Request body carrying a message text and an integer duration.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public class AllUsersDisconnectRequest
    {
        public string Message { get; set; }
        public int Duration { get; set; }
    }
}
