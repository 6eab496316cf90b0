/*
 * Dialog over the update info. Initialize creates the controller in edit mode. GetDataDescriptor
 * builds the layout and starts the controller's refresh of the update info. UpdateButtons enables
 * the accept button only for a valid update.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Application.Updater
{
    /// <summary>
    /// Dialog that installs the program from the internet, an earlier version or a file.
    /// </summary>
    public class UpdaterUiModelForm : UiModelSimpleEditForm
    {
        public UpdaterUiModelForm() : base()
        {
            Text = Lang.GetString("AtnaujinimuTikrinimas");
            UiFormStyle = UiFormStyle.FlatBorderDialog;
        }

        public void Initialize(Factory factory, MuitineUpdateInfo dataSource)
        {
            var controller = new UpdaterUiModelController(factory, dataSource);
            controller.IsEditMode = true;
            Initialize(controller, false);
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var output = new UpdaterUiModelDescriptor((UpdaterUiModelController)Controller);
            output.Initialize(Factory);
            ((UpdaterUiModelController)Controller).MuitineUpdateInfoRefreshStartAsync();
            return output;
        }

        protected override IUiContainer GetCommandsContainer()
        {
            IUiContainer output = base.GetCommandsContainer();

            // The accept button is relabelled only when the base created one.
            if (AcceptButton != null)
                AcceptButton.Text = Lang.GetString("Atnaujinti");

            return output;
        }

        /// <summary>
        /// Installing is possible only when a valid update is shown.
        /// </summary>
        public void UpdateButtons()
        {
            var dataSource = ((UpdaterUiModelController)Controller).DataSource;
            // A null data source disables the button, as does an error or a missing version.
            if (AcceptButton != null)
                AcceptButton.Enabled = dataSource != null && dataSource.IsValidUpdate;
        }
    }
}
