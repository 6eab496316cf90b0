/*
 * Shows the guarantee report in an edit form of a fixed 1000 by 600 size, centered, with no
 * command buttons. The controller's inputs are docked on the left and the web viewer fills the
 * rest. On load the window title comes from GuaranteeReportProperties.Title. When the form is
 * shown, data is loaded once, and any failure is posted to the UI context for an exception box.
 * GetController creates the controller in edit mode. AcceptAction saves through the controller,
 * which reloads the data.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Garantijos naudojimo ataskaita
    /// </summary>
    public class GuaranteeReportUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// No value is passed to the base constructor. The form uses the standard style and closes
        /// on Escape.
        /// </summary>
        public GuaranteeReportUiModelForm(): base(null)
        {
            UiFormStyle = UiFormStyle.Standard;
            CloseOnEscape = true;
        }


        /// <summary>
        /// Formos užkrovimas
        /// </summary>
        public override void OnFormLoad()
        {
            base.OnFormLoad();
            // Title includes the warehouse code and name, and both are empty when no warehouse is
            // set.
            UiForm.Text = (Controller.OrmDataRow as GuaranteeReportProperties).Title;
        }


        /// <summary>
        /// Formos parodymas
        /// </summary>
        public override async void OnFormShown()
        {
            base.OnFormShown();
            try
            {
                // Because the handler is async void, an exception would otherwise escape it. If
                // Controller is not a GuaranteeReportUiModelController, awaiting the null task
                // throws, and the catch reports that too.
                await (Controller as GuaranteeReportUiModelController)?.LoadDataAsync();
            }
            catch (Exception exception)
            {
                // The exception is passed as the Post state, and the box is shown on the UI
                // synchronization context.
                UiSystem.Context.Post(state => UiExceptionBox.Show(state as Exception), exception);
            }
        }


        /// <summary>
        /// Mygtukų panelė
        /// </summary>
        protected override IUiContainer GetCommandsContainer()
        {
            IUiContainer result = Factory.UserInterface.Containers.Panel;
            // A zero size hides the command panel, so actions come only from the buttons in the
            // data panel.
            result.Size = new Size(0, 0);
    
            return result;
        }
        
        
        protected override IUiControl GetDataPanel()
        {
            var result = Factory.UserInterface.Containers.DataPanel;

            DataContainer.UiDockStyle = UiDockStyle.Left;
            
            // The viewer comes from the controller's lazy property, so it is the same browser that
            // LoadDataAsync later fills.
            var visualizer = (Controller as GuaranteeReportUiModelController).Viewer;
            visualizer.UiDockStyle = UiDockStyle.Fill;
            visualizer.UiBorderStyle = UiBorderStyle.Normal;
            
            DataContainer.UiBorderStyle = UiBorderStyle.Normal;
            
            result.AddControl(visualizer);
            result.AddControl(DataContainer);

            return result;
        }

        
        /// <summary>
        /// Duomenų panelės aprašas
        /// </summary>
        /// <returns>Duomenų panelės aprašas</returns>
        protected override IUiModelDescriptor GetDataDescriptor()
        {
            // The descriptor must be initialized with the factory before the form can use its
            // components.
            var result = new GuaranteeReportUiModelDescriptor(Controller as GuaranteeReportUiModelController);
            result.Initialize(Factory);

            return result;
        }


        /// <summary>
        /// Konstruoja kontroliuoklį
        /// </summary>
        /// <param name="factory">Fabrikas</param>
        /// <param name="dataSource">Duomenų šaltinis</param>
        /// <returns>kontroliuoklis</returns>
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var controller = new GuaranteeReportUiModelController(factory, dataSource as GuaranteeReportProperties);
            // Edit mode is switched on as soon as the controller is created.
            controller.IsEditMode = true;
            return controller;
        }

        /// <summary>
        /// Būtinas kontrolierio metodas
        /// </summary>
        protected override async Task AcceptAction()
        {
            await Controller.Save();
            
            // The accept flag is set to false even after Save completes.
            IsAcceptActionSuccess = false;
        }


        /// <summary>
        /// Konstruoja formą
        /// </summary>
        /// <returns>Forma</returns>
        public override IUiControl GetControl()
        {
            IUiForm result = base.GetControl() as IUiForm;
            // Auto sizing and saving of the window position are turned off, so the window always
            // opens centered at 1000 by 600.
            result.AutoAdjustDimensions = false;
            result.AutoSize = false;
            result.AutoCenter = true;
            result.IsSaveLocationMode = false;
            result.Size = new Size(1000, 600);

            return result;
        }
        
        
        /// <summary>
        /// Koreguomas duomenų panelės dizainas
        /// </summary>
        protected override void AdjustDataContainerLayout()
        {
            // The data container sizes itself to its contents and docks left, which leaves the
            // remaining width to the viewer.
            DataContainer.AutoSize = true;
            DataContainer.UiDockStyle = UiDockStyle.Left;
        }

    }
}
