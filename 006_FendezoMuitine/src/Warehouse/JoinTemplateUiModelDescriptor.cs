/*
 * Lays out the merge dialog as three labelled rows: two input files, then the output folder after
 * a separator. Each row reads the controller's lazily built picker, and the labels are literal
 * rather than localized.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Warehouse
{
    public class JoinTemplateUiModelDescriptor(JoinTemplateUiModelController controller) : UiModelDescriptor<JoinTemplateUiModelController>(controller)
    {
        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(@"Ataskaita nr.: 1", 1).Add(controller.Document1FolderPicker).Add(new UiModelNextLine());

            Add(@"Ataskaita nr.: 2", 1).Add(controller.Document2FolderPicker).Add(new UiModelNextLine());

            Add(new UiModelGroupSeparator());
            Add(@"Išsaugoti į:", 1).Add(controller.OutputFolderPicker).Add(new UiModelNextLine());
        }
    }
}
