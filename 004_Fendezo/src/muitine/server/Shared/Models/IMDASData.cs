/*
 * Holds synchronizer settings, defaulting to a 5-minute interval, empty user and certificate text,
 * synchronizer off and interval-only updates on.
 */
namespace muitine.server.Shared.Models
{
    public class IMDASData
    {
        public bool UseSynchronizer { get; set; }
        public int IntervalInMinutes { get; set; } = 5;
        public string UserForExe { get; set; } = "";
        public string CertificateInfo { get; set; } = "";
        public bool UpdateByIntervalOnly { get; set; } = true;
    }
}
