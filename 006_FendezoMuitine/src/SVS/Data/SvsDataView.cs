/*
 * Holds either the SVS header list or the detail list, wrapped in view rows, together with the
 * records a user picked from it. Each constructor fills one list and leaves the other null. The
 * list forms write the user's choice back into PickedHeaders or PickedDetails.
 */
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.SVS.Data;

public class SvsDataView : Fendezo.Muitine.Core.Orm.OrmEntityRow
{
    public SvsDataView() { }
    public OrmEntity<SvsDataHeadView> HeadList { get; private set; }
    public OrmEntity<SvsDataDetailView> DetailList { get; private set; }

    public IEnumerable<SvsDataHeadView> PickedHeaders { get; set; }
    public IEnumerable<SvsDataDetailView> PickedDetails { get; set; }
    public SvsDataView(IEnumerable<SvsDataHead> headList)
    {
        HeadList = new OrmEntity<SvsDataHeadView>();
        HeadList.AddRange(headList.Select(item => new SvsDataHeadView(item)));
    }

    public SvsDataView(IEnumerable<SvsDataDetail> detailList)
    {
        DetailList = new OrmEntity<SvsDataDetailView>();
        DetailList.AddRange(detailList.Select(item => new SvsDataDetailView(item)));
    }
}
