/*
 * Base child form that shows a list from an SvsDataView and hands the user's choice back through
 * it. A subclass supplies the list descriptor and decides where picks are stored. This class hooks
 * the descriptor's choose event so that StorePickedData runs before the base choose handling.
 * Escape closes the form.
 */
using System;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.SVS.Data;

namespace Fendezo.Muitine.SVS;

public abstract class SVSListUiModelForm<T> : DataListUiModelForm<T>
    where T : OrmEntityRow, new()
{
    protected abstract SVSUiModelListDescriptor<T> GetSvsUiModelListDescriptor();
    /// <summary>
    /// Sealed, so the choose event is wired up for every subclass descriptor.
    /// </summary>
    protected sealed override UiModelBaseListDescriptor GetListDescriptor()
    {
        var result = GetSvsUiModelListDescriptor();

        result.RecordChooseEvent           += OnRecordChooseEvent;

        return result;
    }

    /// <summary>
    /// Null when the current descriptor is not an SVS descriptor, which is why the subclasses read
    /// PickedRecords with null-conditional access.
    /// </summary>
    protected SVSUiModelListDescriptor<T> SVSListDescriptor => ListDescriptor as SVSUiModelListDescriptor<T>;

    public override void OnRecordChooseEvent(object sender, EventArgs e)
    {
        // Picks are stored first, so SvsData already holds them when the base handler runs.
        StorePickedData();
        base.OnRecordChooseEvent(sender, e);
    }

    protected abstract void StorePickedData();

    protected override void SetFormCaption()
    {
        Text = $@"SVS duomenys";
    }

    public SVSListUiModelForm(SvsDataView svsData)
    {
        CloseOnEscape = true;
        UiFormStyle = UiFormStyle.ChildForm;

        SetFormCaption();
        SvsData = svsData;
    }

    public override IUiControl GetControl()
    {
        var uiControl = base.GetControl() as IUiForm;
        // Sets the save-location mode on the form control before the control is returned.
        uiControl.IsSaveLocationMode = true;

        return uiControl;
    }

    public SvsDataView SvsData { get; }
}
