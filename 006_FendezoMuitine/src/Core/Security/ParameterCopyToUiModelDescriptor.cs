using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Security
{
    /// <summary>
    /// The parameter-copy dialog: the user copied from on the first line, the user copied to on
    /// the second.
    /// </summary>
    public class ParameterCopyToUiModelDescriptor : UiModelDescriptor<ParameterCopyToUiModelController>
    {
        public ParameterCopyToUiModelDescriptor(ParameterCopyToUiModelController controller) : base(controller)
        {
        }

        public ParameterCopyToUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            Add(controller.CopyFromUserPicker)
                .Add(new UiModelNextLine());

            Add(controller.CopyToUserPicker);
        }
    }
}
