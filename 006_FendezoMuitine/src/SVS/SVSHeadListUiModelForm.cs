/*
 * Form for picking SVS header rows. It builds its grid from SvsData.HeadList, so SvsData must come
 * from the header-list constructor, and it stores the chosen rows in PickedHeaders.
 */
using System.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Orm;

using Fendezo.Muitine.SVS.Data;


namespace Fendezo.Muitine.SVS;

public class SVSHeadListUiModelForm : SVSListUiModelForm<SvsDataHeadView>
{
    public SVSHeadListUiModelForm(SvsDataView svsData) : base(svsData) { }
    protected override SVSUiModelListDescriptor<SvsDataHeadView> GetSvsUiModelListDescriptor()
        => new SvsHeadUiModelListDescriptor(SvsData.HeadList);

    protected override void StorePickedData() => SvsData.PickedHeaders = SVSListDescriptor?.PickedRecords;
}
