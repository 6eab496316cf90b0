using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A stored consignment read with its goods lines (for reports).
    /// </summary>
    [Table(nameof(MsStorageHead))]
    public class Storage : MsStorageHead
    {
        [NotMapped]
        public IEnumerable<MsStorageDetail> Details => GetDetails().Cast<MsStorageDetail>().Select(item => { item.Header = this; return item; }).ToList();
    }
}
