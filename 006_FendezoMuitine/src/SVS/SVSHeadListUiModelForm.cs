using System.Data.SqlClient;
using Fendezo.Muitine.Core.Log;
using Microsoft.Extensions.Logging;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Data;
using Fendezo.Klevas.Core.DataAccess;
using Fendezo.Klevas.Core.Database;
using Fendezo.Klevas.Core.Log;
using Fendezo.Klevas.Core.Object;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Orm.Schema;
using Fendezo.Klevas.Core.TaxLogic;
using Fendezo.Klevas.Report.Editors;
using Fendezo.Klevas.Server.DataAccess;

using Fendezo.Muitine.SVS.Data;
using Fendezo.Muitine.SVS.Licenses;
using Fendezo.Muitine.SVS.Messages;
using Fendezo.Muitine.SVS.Messages.Import;
using Fendezo.Muitine.SVS.Reporting;
using Fendezo.Muitine.SVS.Units;

using ExcelUtility;

namespace Fendezo.Muitine.SVS;

/// <summary>
/// Header-record pick dialog; the ticked rows are written to SvsData.PickedHeaders.
/// </summary>
public class SVSHeadListUiModelForm : SVSListUiModelForm<SvsDataHeadView>
{
    public SVSHeadListUiModelForm(SvsDataView svsData) : base(svsData) { }
    protected override SVSUiModelListDescriptor<SvsDataHeadView> GetSvsUiModelListDescriptor()
        => new SvsHeadUiModelListDescriptor(SvsData.HeadList);

    /// <summary>
    /// PickedHeaders is set to null when no descriptor of the SVS type is attached.
    /// </summary>
    protected override void StorePickedData() => SvsData.PickedHeaders = SVSListDescriptor?.PickedRecords;
}
