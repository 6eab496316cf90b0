/*
 * Parameter screen controller for NTKS settings. It reuses the trader parameters controller and
 * only adds one rule: the customs picker and the message user text box are editable when the bound
 * parameters are active.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Emv;
using Fendezo.Muitine.Emv.Messages;
using Fendezo.Muitine.Resources;
using System.Runtime.InteropServices.ComTypes;
namespace Fendezo.Muitine.Ntks.Messages;

public class NtksParametersUiModelController : TraderParametersUiModelController<NtksParameters>
{
    public NtksParametersUiModelController() { }

    public NtksParametersUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine) { }

    protected override void InitializeControls()
    {
        base.InitializeControls();
    }

    public override void UpdateScreenElements()
    {
        base.UpdateScreenElements();

        // Both controls follow IsActive on every screen refresh, after the base update has run, so
        // inactive parameters lock these two fields again.
        if (DataSource.IsActive)
        {
            CustomsPicker.IsEditMode        = true;
            UserForMessageTextBox.IsEditMode = true;
        }
        else
        {
            CustomsPicker.IsEditMode        = false;
            UserForMessageTextBox.IsEditMode = false;
        }
    }
}
