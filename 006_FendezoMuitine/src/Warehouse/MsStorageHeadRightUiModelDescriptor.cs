/*
 * Builds the right-hand header panel for an MsStorageHead document, listing the submitted
 * documents under a separator, and bounds its size between 300×650 and 600×700.
 */
using System.Drawing;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Warehouse;

public class MsStorageHeadRightUiModelDescriptor : MsHeadUiModelDescriptorBase<MsHeadUiModelController<MsStorageHead>>
{
    /// <summary>
    /// The controller arrives as the general interface and is cast with as. A controller of any
    /// other type becomes null in the base.
    /// </summary>
    public MsStorageHeadRightUiModelDescriptor(IUiModelController controller) : base(controller as MsHeadUiModelController<MsStorageHead>)
    {
    }

    protected override string OriginDocumentCaption => Klevas.Lang.GetString("IvezimoDokumentas");

    /// <summary>
    /// Unlike the left panel, this override does not call base.InitializeComponents, so the panel
    /// holds only the separator and the documents list.
    /// </summary>
    protected override void InitializeComponents()
    {
        Add(new UiModelGroupSeparator(Klevas.Lang.GetString("PateikiamiDokumentai")));
        Add(controller.DocumentsList);
    }

    public override IUiControl GetControl()
    {
        var container = base.GetControl() as IUiContainer;
        container.MinimumSize = new Size(300, 650);
        container.MaximumSize = new Size(600, 700);

        return container;
    }
}
