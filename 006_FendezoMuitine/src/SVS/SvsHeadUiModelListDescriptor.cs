/*
 * Sets up the SVS header list: it adds the header columns and defines what quick search matches.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using System.Drawing;

using Fendezo.Muitine.SVS.Data;

using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.SVS;

public class SvsHeadUiModelListDescriptor : SVSUiModelListDescriptor<SvsDataHeadView>
{
    public SvsHeadUiModelListDescriptor(IOrmActionCollection list) : base(list)
    {

    }

    /// <summary>
    /// The line break and spaces inside this text do not affect matching, because each search word
    /// is checked as a substring.
    /// </summary>
    protected override string GetSearchText(SvsDataHeadView data)
        => $"{data.SvsDocumentId} {data.Date} {data.CargoReference} {data.WarehouseProcedure} \r\n               {data.DeclarationKind} {data.Country} {data.Sender} {data.Receiver} {data.Declarant} {data.WarehouseCode}";

    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        
        GroupTextAlignment = ContentAlignment.TopLeft;

        Columns.Add(new UiListColumn(Lang.GetString("SvsId"), nameof(SvsDataHeadView.SvsDocumentId), QueryFieldType.Int, 60));
        Columns.Add(new UiListColumn(Lang.GetString("MrnData"), nameof(SvsDataHeadView.Date), QueryFieldType.Date, 70));
        Columns.Add(new UiListColumn(Lang.GetString("PapildomiDuomenys"), nameof(SvsDataHeadView.CargoReference), QueryFieldType.String, 150));
        Columns.Add(new UiListColumn(Lang.GetString("TaikomaProcedura"), nameof(SvsDataHeadView.WarehouseProcedure), QueryFieldType.String, 30));
        Columns.Add(new UiListColumn(Lang.GetString("Rinkinys001"), nameof(SvsDataHeadView.DeclarationKind), QueryFieldType.String, 30));
        Columns.Add(new UiListColumn(Lang.GetString("CountryOfExport"), nameof(SvsDataHeadView.Country), QueryFieldType.String, 50));
        Columns.Add(new UiListColumn(Lang.GetString("Siuntejas"), nameof(SvsDataHeadView.Sender), QueryFieldType.String, 120));
        Columns.Add(new UiListColumn(Lang.GetString("Gavejas"), nameof(SvsDataHeadView.Receiver), QueryFieldType.String, 120));
        Columns.Add(new UiListColumn(Lang.GetString("Deklarantas"), nameof(SvsDataHeadView.Declarant), QueryFieldType.String, 120));
        Columns.Add(new UiListColumn(Lang.GetString("MuitinesSandelis"), nameof(SvsDataHeadView.WarehouseCode), QueryFieldType.String, 60));
    }
}
