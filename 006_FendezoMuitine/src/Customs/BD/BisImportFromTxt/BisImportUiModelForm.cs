/*
 * Hosts the import dialog and drives it. It creates an edit-mode BisImportUiModelController,
 * subscribes ResizeForm to the show/hide event before building the layout, and answers the data
 * source's ShowQuestionRequest with a yes/no box. On accept it can also start the import engine.
 * Close turns the separator selection into SeparatorMark.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class BisImportUiModelForm : UiModelSimpleEditForm
    {
        /// <summary>
        /// Set only by the engine constructor. With the parameterless one it stays null, and
        /// accepting then does not start an import.
        /// </summary>
        BDGoodImportEngine engine;
        public BisImportUiModelForm()
        {
            UiFormStyle = UiFormStyle.Form;
        }

        public BisImportUiModelForm(BDGoodImportEngine engine) : this()
        {
            this.engine = engine;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var controller = new BisImportUiModelController(factory, dataSource as ImportOptions);
            controller.IsEditMode = true;

            return controller;
        }

        /// <summary>
        /// Subscribes ResizeForm before creating the descriptor. Controller must already be a
        /// BisImportUiModelController, or the cast yields null and the subscription throws.
        /// </summary>
        protected override IUiModelDescriptor GetDataDescriptor()
        {
            (Controller as BisImportUiModelController).AdditionalOptionsButtonClick += ResizeForm;

            var descriptor = new BisImportUiModelDescriptor(Controller as BisImportUiModelController);
            descriptor.Initialize(Factory);

            return descriptor;
        }

        private void ResizeForm(object sender, EventArgs e)
        {
            // Raised before the options change their visibility: hidden options are about to show,
            // so the form expands to 402; shown ones are about to hide, so it shrinks to 194. (The
            // form opens at 402 with the options hidden, so its height can't tell which.)
            if (!((BisImportUiModelController)sender).OptionsContainer.Visible)
                Control.ClientSize = new Size(372, 402);
            else
                Control.ClientSize = new Size(372, 194);
        }
        public override IUiControl GetControl()
        {
            var control = base.GetControl();
            control.ClientSize = new Size(372, 402);
            SaveButton.Text = Lang.GetString("Perkelti");

            return control;
        }

        public override void Initialize(IUiModelController controller, bool isFromBase = false)
        {
            // DataSource must be an ImportOptions here; any other type makes the cast null and the
            // subscription throw.
            base.Initialize(controller, isFromBase);
            (DataSource as ImportOptions).ShowQuestionRequest += BisImportUiModelForm_ShowQuestionRequest;
        }

        private void BisImportUiModelForm_ShowQuestionRequest(DataSourceEventArgs args)
        {
            // A result of 1 from Show is taken as agreement and clears Cancel; any other result
            // sets Cancel to true.
            if(UiWarnBox.Show(Lang.GetString(Msg.DoNeedToRemoveExistingGoods),
                                 LangSys.GetString(LS.Taipne), LangSys.GetString(LS.MSG_DEMESIO),
                                 UiMessageBoxIcon.Question, false) == 1)
                args.Cancel = false;
            else
                args.Cancel = true;
        }

        protected async override Task AcceptAction()
        {
            // The base accept is awaited first. Only after it completes is the engine handed to
            // the document head's task runner under the item import caption.
            await base.AcceptAction();
            if(engine != null)
                ((MuitineDocumentHead)((BDDocumentBase)engine.Document).Bd)
                    .ExecuteDataTaskRunner(LangSys.GetString(LS.ItemImport), engine);
        }

        public override void Close()
        {
            var options = DataSource as ImportOptions;
            // Selection value 1 stores the literal "TAB"; any other value keeps whatever character
            // was typed into the separator box.
            options.SeparatorMark = options.CurrentSeperatorSelection.Value == 1 ? "TAB" : options.SeparatorMark;

            base.Close();
        }
    }
}
