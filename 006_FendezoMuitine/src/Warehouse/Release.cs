using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A release read with its goods lines (for reports).
    /// </summary>
    [Table(nameof(MsReleaseHead))]
    public class Release : MsReleaseHead
    {
        [NotMapped]
        public IEnumerable<MsReleaseDetail> Details => GetDetails().Cast<MsReleaseDetail>().Select(item => { item.HeadDocument = this; return item; }).ToList();
    }
}
