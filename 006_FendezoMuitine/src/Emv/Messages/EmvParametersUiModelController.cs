/*
 * Edits EMV login data through child controllers for the main, NTKS and MDAS parts, each bound to
 * its own sub-row. The NTKS and MDAS controllers are created only when those parts exist, so their
 * properties can be null. The Parameters button opens a dialog on a copy of the data. When that
 * dialog returns OK, the bound data is reloaded and the child screens refresh. Saving restarts the
 * EMV module's automatic timer.
 */
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Ntks.Messages;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;

namespace Fendezo.Muitine.Emv.Messages
{
    public class EmvParametersUiModelController: MuitineUiModelController<EmvLoginData>
    {
        private EmvMainParametersUiModelController emvMain;
        private NtksParametersUiModelController ntksController;
        private MdasParametersUiModelController mdasController;
        public EmvMainParametersUiModelController EmvMain { get { return this.emvMain; } }
        public NtksParametersUiModelController NtksController { get { return this.ntksController; } }
        public MdasParametersUiModelController MdasController { get { return this.mdasController; } }
        /// <summary>
        /// Lazy means the button is created and wired to EditParameters only when ParametraiButton
        /// is first read.
        /// </summary>
        private Lazy<IUiControl> parametraiButton;
        public IUiControl ParametraiButton { get { return this.parametraiButton.Value; } }
        public EmvParametersUiModelController()
            : base()
        {
        }

        public EmvParametersUiModelController(Factory factory, IOrmDataRow dataEngine)
            : base(factory, dataEngine)
        {
            
            if (dataSource.Ntks != null)
                this.ntksController = new NtksParametersUiModelController(factory, dataSource.Ntks as OrmEntityRowCore);
            
            if (dataSource.Mdas != null)
                this.mdasController = new MdasParametersUiModelController(factory, dataSource.Mdas as OrmEntityRowCore);
            
            // Unlike NTKS and MDAS, the main controller is always created, so dataSource.Main is
            // expected to be present.
            this.emvMain = new EmvMainParametersUiModelController(factory, dataSource.Main as OrmEntityRowCore);            
            
            this.parametraiButton = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl result = this.Factory.UserInterface.Buttons.Button;
                result.Text = Lang.GetString("Parametrai");
                result.ToolTipText = Lang.GetString("Parametrai");
                result.Click += new EventHandler(this.EditParameters);
                result.Width = 70;
                return result;
            });
            this.IsEditMode = true;
        }

        private void EditParameters(object sender, System.EventArgs e)
        {
            
            try
            {
                // The dialog edits a copy, so cancelling leaves the bound data untouched. On OK
                // the bound object is reloaded from its source rather than copied back from the
                // edit copy.
                EmvLoginData eidtData = new EmvLoginData();
                eidtData.FillFrom(dataSource);
                EmvParametersUiModelForm dataForm = new EmvParametersUiModelForm();
                dataForm.Initialize(Factory, eidtData);
                IUiForm form = dataForm.GetControl() as IUiForm;
                form.IsEditMode = true;
                if (form.UiShowDialog() == (int)UiFormResult.OK)
                {
                   
                    dataSource.Reload();
                      
                    // Refreshes the children after the reload so they show the reloaded values.
                    UpdateBindings();
                }
            }
            finally
            {
                
            }
        
        }
        
        protected override void AfterSave()
        {
            // After a save the EMV module's automatic timer is reset, so its cycle restarts under
            // the saved settings.
            Core.Application.MuitineApplication.Environment.EmvModule.ResetAutomaticTimer();
        }

        void UpdateBindings()
        {
            // The null checks match the constructor, where the NTKS and MDAS controllers may not
            // have been created.
            emvMain.UpdateScreenElements();
            if (ntksController != null)
                ntksController.UpdateScreenElements();
            if (mdasController != null)
                mdasController.UpdateScreenElements();
        }


    }
}
