/*
 * Carries a report request's identifier and its free text.
 */
namespace Fendezo.Awf.Basic
{
    public class AwfReportRequest
    {
        public string Id { get; set; }

        public string Text { get; set; }
    }
}
