/*
 * Pairs an identifier with the list of reports it returns.
 */
using System.Collections.Generic;

namespace Fendezo.Awf.Basic
{
    public class AwfReportResponse
    {
        public string Id { get; set; }

        public List<AwfReport> Reports { get; set; }
    }
}
