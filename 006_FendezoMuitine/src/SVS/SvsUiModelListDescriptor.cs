/*
 * Base grid descriptor for SVS lists: read-only lists with multi-row selection, choose mode and a
 * quick search box. The search box is bound to the grid's QuickSearchText, and its load event
 * refreshes the data. GetData then filters the base data with the text each subclass builds in
 * GetSearchText.
 */
using System;
using System.Collections;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.SVS;

public abstract class SVSUiModelListDescriptor<T> : UiModelListDescriptor<T>
    where T : Fendezo.Muitine.Core.Orm.OrmEntityRow, new()
{
    /// <summary>
    /// Builds the text that the upper-cased search words are matched against; it is upper-cased
    /// before matching.
    /// </summary>
    protected abstract string GetSearchText(T data);

    /// <summary>
    /// Rows cannot be created, deleted, cloned or edited; several rows can be selected and chosen
    /// at once.
    /// </summary>
    public SVSUiModelListDescriptor(IOrmActionCollection list) : base(list)
    {
        CanCreateNewRecord        = false;
        CanDeleteRecord           = false;
        CanDeleteRows             = false;
        CanCloneRecord            = false;
        CanEditRecord             = false;
        EnableMultipleRowsSelection = true;
        IsChooseMode              = true;

        Behaviour                 = ListBehaviour.Search;
        
        HasQuickFilter            = true;
    }

    protected override void InitializeComponent()
    {
        HasTemporaryItem              = false;
        GridContents.IgnoreFirstEditableCellSelect = false;
    }

    /// <summary>
    /// No row gets a controller.
    /// </summary>
    protected override IUiModelController GetController(IOrmDataRow dataRow) => null;

    /// <summary>
    /// The header has select-all and select-none buttons; its ribbon callback adds a search panel
    /// that hosts the quick search box.
    /// </summary>
    protected override IUiGridHeaderControl GetPickerHeaderControl()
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

        var grid =(IUiGridHeaderControl)model.GetControl();

        return grid;
    }

    protected override IUiGridHeaderControl GetGridFooterControl() => null;

    /// <summary>
    /// Each call attaches new handlers to the grid's SearchTextChanged and FocusQuickFind events.
    /// Grid text changes are pushed into the box through UpdateBinding, and a load request reruns
    /// the data refresh.
    /// </summary>
    protected IUiControl GetSearchControl()
    {
        var queryText = Factory.UserInterface.Lists.QuickSearch;

        queryText.LoadData += (item, e) => PerformRefreshData();

        queryText.SetBinding(GridContents, "QuickSearchText");
        GridContents.SearchTextChanged += (sender, e) => queryText.UpdateBinding();
        GridContents.FocusQuickFind    += (sender, e) => queryText.Focus();

        queryText.Size = new(300, 25);

        return queryText;
    }

    public override IEnumerable GetData()
    {
        // For example, "  abc  12 " becomes "ABC  12" and splits into ABC and 12; the empty entry
        // from the double space is dropped.
        string searchText = GridContents?.QuickSearchText?.Trim()?.ToUpper();
        string[] searchWords = searchText?.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

        var data = base.GetData();

        // A blank query or missing data returns the base data unfiltered. This test runs on the
        // raw text, so searchWords is non-null past this point.
        if (string.IsNullOrWhiteSpace(GridContents.QuickSearchText)
            || data is null)
        {
            return data;
        }

        // The filter is lazy and runs when the grid enumerates the result. A row stays only when
        // every word occurs in its upper-cased search text; for example, ABC and 12 both occur in
        // "12 8471 ABC LTD".
        var result = data.Cast<T>()
                         .Where(item =>
                                {
                                    string toSearch = GetSearchText(item)?.ToUpper();
                                    return searchWords.All(word => toSearch.Contains(word));
                                });

        return result;
    }
}
