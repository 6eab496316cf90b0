/*
 * Lays out the tabbed export view from its controller: a folder title and picker, a simple group,
 * the info text, and then a resizable group holding the tab frame. Reading the controller's lazy
 * properties here is what creates those controls.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.PPMExport
{
    public class TabbedPPMsUiModelDescriptor : UiModelDescriptor<TabbedPPMsUiModelController>
    {
        public TabbedPPMsUiModelDescriptor(TabbedPPMsUiModelController controller) : base(controller)
        {
        }

        public TabbedPPMsUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(Lang.GetString("Katalogas"), 1);
            Add(controller.FolderPicker);
            Add(new UiModelGroupSimple());
            Add(controller.InfoTextControl, 2);
            Add(new UiModelGroupCustom(controller.PageFrame) { Resizable = true });
        }
    }

}
