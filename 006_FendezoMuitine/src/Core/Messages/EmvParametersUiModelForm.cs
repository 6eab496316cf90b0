/*
 * Opens the EMV settings editor. The base form gets a factory that builds the descriptor from a
 * controller. GetController creates an EmvParametersUiModelController in edit mode for the given
 * data row, and the caption is a localized string.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Emv.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Edits the settings of the EMV gateway's connections (an EmvLoginData).
    /// </summary>
    public class EmvParametersUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// The cast uses as, so a controller of any other type produces a descriptor with a null
        /// controller.
        /// </summary>
        public EmvParametersUiModelForm() : base(controller => new EmvParametersUiModelDescriptor(controller as EmvParametersUiModelController))
        {
        }

        protected override string GetCaption()
        {
            return Lang.GetString("Parametrai");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new EmvParametersUiModelController(factory, dataSource) { IsEditMode = true };
        }
    }
}
