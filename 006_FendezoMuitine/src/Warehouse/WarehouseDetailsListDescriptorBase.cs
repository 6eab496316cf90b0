/*
 * Implements a list descriptor that records whether any detail row was saved or deleted, exposing
 * a DetailWasChanged flag and a DetailsChanged event. It also lets the user edit the column
 * profile and writes that profile back over the template's default setting.
 */
using System;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Warehouse;

public class WarehouseDetailsListDescriptorBase : MuitineUiModelListDescriptor
{
    /// <summary>
    /// Only ever set to true in this code; once a change happens, it stays set.
    /// </summary>
    public bool DetailWasChanged { get; private set; } = false;
    public event EventHandler DetailsChanged;

    public WarehouseDetailsListDescriptorBase(QueryTemplateCore template) : base(template)
    {
        // Subscribed in the constructor so every save made through this descriptor counts as a
        // change.
        SaveEvent += (row) => OnDetailWasChanged();
    }

    private void OnDetailWasChanged()
    {
        DetailWasChanged = true;
        // Raised on every save or delete, not only on the first one.
        DetailsChanged?.Invoke(this, new EventArgs());
    }

    protected override void OnDeleteData(OrmEntityRowCore row)
    {
        base.OnDeleteData(row);
        // The base deletion runs first, so if it throws, the flag and event are skipped.
        OnDetailWasChanged();
    }

    protected void AddColumnsButtonClick()
    {
        // After the column editor is confirmed, the profile is saved first and the data refreshed
        // second, so the refresh uses the saved columns.
        var doSaveProfile = QuerySettingRibbonController.EditCurrentProfile(QueryEngineCore, Factory, () =>
                      {
                          SaveProfileData();
                          PerformRefreshData();
                      }, "Columns", true);
    }
    
    public void SaveProfileData()
    {
        var defaultSetting = QueryEngineCore.QueryTemplateCore.GetDefaultSetting();
        // Without a default setting nothing is saved and the current setting is left as it is.
        if (defaultSetting == null) return;

        // Overwrites the default setting in place instead of creating a new profile, and leaves
        // filters out of the save.
        var res = new QuerySettingSaverData(QueryEngineCore)
                  {
                      MustSaveQuickFilters = false,
                      NewProfileMode = false,
                      OverwriteProfileMode = true,
                      ChoosedSetting = defaultSetting,
                      ForbidSaveFilters = true
                  };
        res.Save();

        // To clean empty settings
        (QueryEngineCore as Fendezo.Muitine.Core.Query.QueryEngine)?.RemoveAllEmptySettings();
        (QueryEngineCore?.Settings?.FirstOrDefault(it => it.SystemGuid == QuerySettingCore.ConvertGuid(defaultSetting.SystemGuid)) as QuerySetting)?.ReloadSettingFromFile();
        QueryEngineCore.CurrentSettingMode = CurrentSettingMode.WithCurrentUser;
        // Selecting the setting after switching to the current-user mode makes the saved default
        // the active one.
        QueryEngineCore.SetCurrentSettingBySystemGuid(defaultSetting.SystemGuid);
    }
}
