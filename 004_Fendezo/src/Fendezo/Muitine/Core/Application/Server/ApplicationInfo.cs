/*
 * Pair of strings that RegisterClient posts and GetApplicationInfo returns.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public class ApplicationInfo
    {
        public string Id { get; set; }
        public string Crc { get; set; }
    }
}
