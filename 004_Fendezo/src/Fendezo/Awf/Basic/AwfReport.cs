/*
 * Groups one report's work items into six separate lists, one each for the Production, Beta, Alfa,
 * Planned, Future and NotPlanned buckets.
 */
namespace Fendezo.Awf.Basic
{
    public class AwfReport
    {
        public string Id { get; set; }

        public AwfWorkItemsList Production { get; set; }

        public AwfWorkItemsList Beta { get; set; }

        public AwfWorkItemsList Alfa { get; set; }

        public AwfWorkItemsList Planned { get; set; }

        public AwfWorkItemsList Future { get; set; }

        public AwfWorkItemsList NotPlanned { get; set; }
    }
}
