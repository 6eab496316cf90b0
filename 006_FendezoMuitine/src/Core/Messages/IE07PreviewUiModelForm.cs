/*
 * Builds the arrival form as a single filling panel instead of a layout generated from a
 * descriptor. GetController wraps the document, cast as ie07_1, in an IE07UiModelController.
 * GetDescriptor returns null, and GetCustomContainer docks the controller's goods container, base
 * info container and page frame into the panel, together with a ribbon toolbar. The two send
 * buttons go through Run, which calls the controller's send method, then refreshes the status, and
 * shows any exception in a box.
 */
using System;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.TraderRegister.IE07;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The package form of an arrival (IE07): its pages (arrival details, event on the way), the
    /// unloading remarks and the goods.
    /// </summary>
    public class IE07PreviewUiModelForm : MuitineDocumentUiModelForm
    {
        public IE07PreviewUiModelForm(IE07UiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        public override bool IsControlsContainerMaximized => true;

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            // The as-cast yields null for a document that is not an ie07_1, and the controller
            // receives that null.
            return new IE07UiModelController(factory, document as ie07_1);
        }

        /// <summary>
        /// There is no descriptor; the form's content comes from GetCustomContainer.
        /// </summary>
        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller) => null;

        protected override IUiContainer GetCustomContainer(IUiModelController controller)
        {
            var ie07Controller = (IE07UiModelController)controller;
            IUiContainer container = Factory.UserInterface.Containers.Panel;
            container.UiDockStyle = UiDockStyle.Fill;
            container.AutoSize = false;
            container.MustCreateDockedControls = false;
            // The pages on top, the unloading remarks below them, the goods fill the rest (the last
            // added docks first).
            container.AddControl(ie07Controller.GoodsContainer);
            container.AddControl(ie07Controller.BaseInfoContainer);
            container.AddControl(ie07Controller.PageFrameControl);
            container.AddControl(GetToolbarControl(ie07Controller));
            // Dock styles are set after the controls are added. The goods container keeps its own
            // dock style, and the toolbar's is set in GetToolbarControl.
            ie07Controller.BaseInfoContainer.UiDockStyle = UiDockStyle.Top;
            ie07Controller.PageFrameControl.UiDockStyle = UiDockStyle.Top;
            // Only the page frame is given a fixed height, 370.
            ie07Controller.PageFrameControl.Height = 370;
            return container;
        }

        /// <summary>
        /// The arrival's commands, as the DTAR shipment's form has its own: send the arrival (IE07),
        /// send the unloading remarks (IE44), ask customs for its state.
        /// </summary>
        private IUiControl GetToolbarControl(IE07UiModelController controller)
        {
            // A ribbon header with its caption bar hidden, used only as a toolbar docked at the
            // top.
            FormHeaderUserControl ribbonHeader = new FormHeaderUserControl();
            ribbonHeader.Initialize(Factory);
            ribbonHeader.Ribbon.CaptionBarVisible = false;
            IUiControl result = ribbonHeader.GetControl();
            result.UiDockStyle = UiDockStyle.Top;
            IUiRibbonPanel panel = Factory.UserInterface.Toolbars.RibbonPanel;
            panel.Text = Lang.GetString("MdasNtks");
            ribbonHeader.MainTab.UiPanels.Add(panel);
            // The lambda makes each handler async void, so exceptions have to be caught inside it.
            // Run does this and refreshes the state after a successful send.
            panel.UiItems.Add(ribbonHeader.GetEditButton(BitmapResources.emvsend, async (sender, e) => await Run(controller.SendIE07Message, controller), Lang.GetString("AtvykimoPranesimas"), Lang.GetString("SiustiPranesimaNcts")));
            // SendIE44Message is called with true, and the lambda turns that call into the
            // Func<Task> that Run expects.
            panel.UiItems.Add(ribbonHeader.GetEditButton(BitmapResources.emvsend, async (sender, e) => await Run(() => controller.SendIE44Message(true), controller), Lang.GetString("IskrovimoRezultatuPranesimas"), Lang.GetString("SiustiPranesimaNcts")));
            panel.UiItems.Add(ribbonHeader.GetEditButton(BitmapResources.mdassis, async (sender, e) => await controller.UpdateStatus(), Lang.GetString("CRM_CMD_FRMDESKTOP_ATNAUJINTI"), Lang.GetString("CRM_CMD_FRMDESKTOP_ATNAUJINTI")));
            return result;
        }

        /// <summary>
        /// The status is refreshed only after a successful send. If send throws, UpdateStatus is
        /// skipped. Any exception from send or from UpdateStatus is shown by UiExceptionBox and
        /// does not propagate.
        /// </summary>
        private static async Task Run(Func<Task> send, IE07UiModelController controller)
        {
            try
            {
                await send();
                await controller.UpdateStatus();
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }
    }
}
