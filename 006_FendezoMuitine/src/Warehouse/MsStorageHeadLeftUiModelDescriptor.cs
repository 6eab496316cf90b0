/*
 * Builds the left-hand header panel for an MsStorageHead document. It adds sender fields after the
 * base components and adds the simplified check box and a customs-message time row as the
 * additional controls. GetControl sets the minimum size to the laid-out dimensions and raises the
 * height to at least 200.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Warehouse;

public class MsStorageHeadLeftUiModelDescriptor(MsHeadUiModelController<MsStorageHead> controller) : MsHeadUiModelDescriptorBase<MsHeadUiModelController<MsStorageHead>>(controller)
{
    protected override string OriginDocumentCaption => Klevas.Lang.GetString("IvezimoDokumentas");

    protected override void InitializeComponents()
    {
        base.InitializeComponents();

        Add(new UiModelGroupSeparator(Klevas.Lang.GetString("Siuntejas")));
        // The code text box and the two buttons are chained so they share one row.
        Add(controller.ExporterControls.CodeTextBox).Add(controller.ExporterControls.LtButton).Add(controller.ExporterControls.UzButton);
        Add(controller.ExporterControls.Title1TextBox, 4);
    }

    protected override void AddAdditionalControls()
    {
        Add(controller.IsSimplifiedCheckBox);

        Add(new UiModelGroupSimple());

        Add(controller.CustomsMessageTimeCaptionTextBox).Add(controller.CustomsMessageTimeDateBox);
    }

    public override IUiControl GetControl()
    {
        // This relies on the base returning an IUiContainer; with the as cast, any other type
        // gives null here.
        var container = base.GetControl() as IUiContainer;
        container.MinimumSize = container.GetDimensions();
        // The minimum size is taken first, so a laid-out height of 150 keeps a minimum of 150
        // while the actual height becomes 200. A height of 250 is left unchanged.
        if (container.Height < 200) container.Height = 200;

        return container;
    }
}
