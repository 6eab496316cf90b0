using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A release of goods from the warehouse.
    /// </summary>
    public class MsReleaseHead : MsHead
    {
        public MsReleaseHead()
        {
        }

        protected override IEnumerable<MsDetail> GetDetails()
        {
            if (Id == 0 || MuitineApplication.Environment?.Database == null)
                return Enumerable.Empty<MsDetail>();
            return new OrmEntityRow().GetList<MsReleaseDetail>(MuitineApplication.Environment, new Expression().Eq(nameof(MsDetail.HeadId), Id));
        }
    }
}
