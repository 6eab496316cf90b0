/*
 * Sets up the SVS detail list grid. Unlike the base SVS list, it is not in choose mode and it lets
 * the commodity code cell be edited; the other columns are fixed. Its grid header gets select-all
 * and select-none buttons plus a search panel.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;

using Fendezo.Muitine.SVS.Data;

namespace Fendezo.Muitine.SVS;

public class SvsDetailUiModelListDescriptor : SVSUiModelListDescriptor<SvsDataDetailView>
{
    public SvsDetailUiModelListDescriptor(IOrmActionCollection list) : base(list)
    {
        // Overrides the base constructor's read-only and choose-mode settings for this list.
        CanEditRecord = true;
        Behaviour = ListBehaviour.Simple;
        IsChooseMode = false;
        EditType = ListEditType.Hide;
    }

    protected override void InitializeComponent()
    {
        base.InitializeComponent();

        GridContents.Behaviour = ListBehaviour.Simple;
        GroupTextAlignment = ContentAlignment.TopLeft;

        Columns.Add(new UiListColumn(Lang.GetString("KPN"), nameof(SvsDataDetailView.CommodityCode),
                                     QueryFieldType.String, 90, false, null,
                                     cellInfo => Factory.UserInterface.TextBoxes.TextBox)
        {
            IsEditable = true,
            IsSortable = false,
        });

        Columns.Add(new UiListColumn(Lang.GetString("Aprasymas"), nameof(SvsDataDetailView.Description), QueryFieldType.String, 250));
        Columns.Add(new UiListColumn(Lang.GetString("KilmSal"), nameof(SvsDataDetailView.CountryOfOrigin), QueryFieldType.String, 40));
        Columns.Add(new UiListColumn(Lang.GetString("Savininkas"), nameof(SvsDataDetailView.Owner), QueryFieldType.String, 200));
        Columns.Add(new UiListColumn(Lang.GetString("SVSDokID"), nameof(SvsDataDetailView.SvsDocumentId), QueryFieldType.Int, 60));
        Columns.Add(new UiListColumn(Lang.GetString("SVSPrekNr"), nameof(SvsDataDetailView.SvsLineNo), QueryFieldType.String, 60));
        Columns.Add(new UiListColumn(Lang.GetString("TranspPriemonesNr"), nameof(SvsDataDetailView.Transport), QueryFieldType.String, 150));
        Columns.Add(new UiListColumn(Lang.GetString("AdditionalInfo"), nameof(SvsDataDetailView.CargoReference), QueryFieldType.String, 250));
    }

    /// <summary>
    /// Builds the same toolbar and search panel as the base picker header, but uses it as the grid
    /// header.
    /// </summary>
    protected override IUiGridHeaderControl GetGridHeaderControl()
    {
        var model = new ListHeaderUserControl(GridContents)
                    {
                        ToolbarControls = QueryToolbarControls.ToolbarSelectAll
                                          | QueryToolbarControls.ToolbarSelectNone
                    };

        model.Initialize(Factory);
        model.AdditionalRibbonInitialize = ribbonModel =>
                                           {
                                               var panel = Factory.UserInterface.Toolbars.RibbonPanel;

                                               panel.Text = Lang.GetString("Paieska");
                                               model.MainTab.UiPanels.Add(panel);

                                               var ribbonItem = Factory.UserInterface.Toolbars.RibbonHost;

                                               ribbonItem.UiControl = GetSearchControl();
                                               ribbonItem.AutoSize = true;
                                               panel.UiItems.Add(ribbonItem);
                                           };
        var grid = (IUiGridHeaderControl)model.GetControl();

        return grid;
    }

    /// <summary>
    /// Null parts become empty text in the concatenation. The quantities are searchable even though
    /// they have no column of their own.
    /// </summary>
    protected override string GetSearchText(SvsDataDetailView data)
        => data.SvsDocumentId + " " + data.CommodityCode + " " + data.Description + " " + data.Owner + " " + data.MainQuantity + " " + data.AdditionalQuantity;
}
