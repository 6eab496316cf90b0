/*
 * Form for picking SVS detail rows. It builds its grid from SvsData.DetailList, so SvsData must
 * come from the detail-list constructor, and it stores the chosen rows in PickedDetails.
 */
using Fendezo.Muitine.SVS.Data;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.SVS;

public class SVSDetailListUiModelForm : SVSListUiModelForm<SvsDataDetailView>
{
    public SVSDetailListUiModelForm(SvsDataView svsData) : base(svsData) { }
    protected override SVSUiModelListDescriptor<SvsDataDetailView> GetSvsUiModelListDescriptor()
        => new SvsDetailUiModelListDescriptor(SvsData.DetailList);

    protected override void StorePickedData() => SvsData.PickedDetails = SVSListDescriptor?.PickedRecords;
}
