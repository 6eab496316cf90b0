/*
 * Hosts the notification bar: a panel with print and close buttons above a tab frame whose pages
 * are built lazily. The logic-validation page wraps MuitineErrorsUiModelListDescriptor, and in
 * package mode a second page lists collection documents. The focus and close callbacks given to
 * the constructor are attached to each list descriptor when its page is created. The close
 * callback also serves the exit button. The print button forwards to the errors descriptor and is
 * visible only while the logic-validation tab is selected.
 */
using Fendezo.Muitine.Customs.Module;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Application;
using System.Drawing;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Orm;
using System.Diagnostics.Contracts;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Class for min show errors table in document error control and document warning grid with texbox.
    /// </summary>
    public class MuitineNotificationBarDescriptor : UiModelDescriptor<MuitineNotificationUiModelController>
    {
        private IUiControl printButton;
        private UiModelPageFrameDescriptor pageFrameDescriptor;
        private IUiPageFrameControl pageFrameControl;
        private CollectionDocumentsListDescriptor collectionDocumentsListDescriptor;
        private MuitineErrorsUiModelListDescriptor errorsListDescriptor;
        /// <summary>
        /// Stored by the constructor and attached to the errors list's FocusErrorRequest only once
        /// that page is built.
        /// </summary>
        private Action<BdErrorItem> focusError;
        /// <summary>
        /// Shared close handler, wired to the exit button and to each list descriptor's exit
        /// request.
        /// </summary>
        private EventHandler closeErrorList;
        

        //in memory list
        private MuitineDocumentErrorGroupsList errorsList = null;

        //added for clear memory
        private bool disposed = false;

        public MuitineNotificationBarDescriptor(MuitineDocumentErrorGroupsList dataSource, Action<BdErrorItem> focusError, EventHandler closeErrorList) : base(
            new MuitineNotificationUiModelController())
        {
            this.errorsList = dataSource;
            this.focusError = focusError;
            this.closeErrorList = closeErrorList;
        }

        public CollectionDocumentsListDescriptor CollectionDocumentsListDescriptor => collectionDocumentsListDescriptor;
        public MuitineErrorsUiModelListDescriptor ErrorsListDescriptor => errorsListDescriptor;

        /// <summary>
        /// The print button is created before GetTabControl because the tab-change handler set up
        /// there reads the printButton field.
        /// </summary>
        public override IUiControl GetControl()
    {
            var container = Factory.UserInterface.Containers.Panel;

        printButton = GetPrintButton();
        container.AddControl(printButton);

        container.AddControl(GetExitButton());

        container.AddControl(GetTabControl());

        return container;
    }

    private IUiControl GetTabControl()
    {
            pageFrameDescriptor = new UiModelPageFrameDescriptor();
        pageFrameDescriptor.Initialize(Factory);

            // Pages receive factory lambdas rather than controls, so each list descriptor exists
            // only after its page has been built; this page is added in every mode.
            pageFrameDescriptor.AddPage(NotificationType.LogicValidation.ToString(),Lang.GetString("LogineKontrole"),() => InitializeLogicValidateControl());

        if (MuitineApplication.Environment.CoreModule.IsPackageMode)
            pageFrameDescriptor.AddPage(NotificationType.CollectionDocuments.ToString(), Lang.GetString("Rinkinys001"), () => InitializeDocumentsControl());

        pageFrameControl = (IUiPageFrameControl) pageFrameDescriptor.GetControl();
            // Once the frame has a handle, the page controls are ensured through UiSystem.StartNew
            // rather than directly inside the handler.
            pageFrameControl.HandleCreated += (sender, e) => UiSystem.StartNew(() => pageFrameDescriptor.EnsureControlCreated());
        
            // For example, selecting the collection-documents tab hides the print button, and
            // returning to the logic-validation tab shows it again.
            pageFrameControl.SelectedTabChanged += (tabId) => printButton.Visible = tabId == NotificationType.LogicValidation.ToString();

        pageFrameControl.UiDockStyle = UiDockStyle.Fill;
            return pageFrameControl;
        }

        private IUiControl InitializeDocumentsControl()
    {
        // Every step of the chain is null-conditional; the documents come from the customs
        // module's factory when that factory is a CustomsModuleFactory.
        var items = (MuitineApplication.Environment?.CustomsModule?.Factory as CustomsModuleFactory)
                        ?.GetCollectionDocuments();

        var rs = new OrmEntity<CollectionDocumentItem>();
            // Each source item is wrapped in a CollectionDocumentItem so the list descriptor gets
            // an entity set.
            rs.AddRange(items.Select(it => new CollectionDocumentItem(it)));
        
            collectionDocumentsListDescriptor = new CollectionDocumentsListDescriptor(rs);
        collectionDocumentsListDescriptor.Initialize(Factory);
        collectionDocumentsListDescriptor.DescriptorExitRequestEvent += closeErrorList;


        return GetControlInsideContainer(collectionDocumentsListDescriptor.GetControl());
    }

        private IUiControl InitializeLogicValidateControl()
    {
            errorsListDescriptor = new MuitineErrorsUiModelListDescriptor(errorsList);
        errorsListDescriptor.Initialize(Factory);
        // The errors list is set to take focus after each of its updates.
        errorsListDescriptor.FocusAfterUpdate = true;
            errorsListDescriptor.FocusErrorRequest += focusError;
        errorsListDescriptor.DescriptorExitRequestEvent += closeErrorList;

        return GetControlInsideContainer(errorsListDescriptor.GetControl());
    }

    private IUiContainer GetControlInsideContainer(IUiControl control)
    {
    // Puts a list into a filling panel with AutoScroll on, while the list itself auto-sizes and
    // fills the panel.
    var container = Factory.UserInterface.Containers.Panel;
    control.AutoSize = true;
    control.UiDockStyle = UiDockStyle.Fill;
    container.AutoScroll = true;
    container.AddControl(control);
    container.UiDockStyle = UiDockStyle.Fill;

    return container;
    }

    private IUiBindableControl GetExitButton()
    {
        var exitButton = Factory.UserInterface.Buttons.PictureButton;
        exitButton.Image = BitmapResources.exit;
        exitButton.Click += closeErrorList;
        exitButton.ToolTipText = Lang.GetString("Close");
        exitButton.UiDockStyle = UiDockStyle.TopRight;

        return exitButton;
    }

    private IUiBindableControl GetPrintButton()
    {
        var exitButton = Factory.UserInterface.Buttons.PictureButton;
        exitButton.Image = BitmapResources.print1;
        exitButton.Click += PrintButton_Click;
        exitButton.ToolTipText = Lang.GetString("Print");
        exitButton.UiDockStyle = UiDockStyle.TopRight;

        return exitButton;
    }

    private void PrintButton_Click(object sender, EventArgs e)
    {
        // The errors descriptor exists only after its page has been built, so a click before that
        // does nothing.
        errorsListDescriptor?.RequestPrint(sender, e);
    }

    internal void ActivateTab(NotificationType notificationType)
    {
        // Selects a tab only when its page was added; for example, asking for CollectionDocuments
        // outside package mode does nothing.
        if (pageFrameDescriptor.GetPage(notificationType.ToString()) != null)
            pageFrameControl?.ForceSelectTab(notificationType.ToString());
    }

    //clean memory logic
    protected override void Dispose(bool disposing)
    {
        // The flag makes the focus callback get cleared on the first disposing call only, while
        // the base Dispose still runs on every call.
        if (!disposed)
        {
            if (disposing)
            {
                this.focusError = null;
            }
            disposed = true;
        }
        base.Dispose(disposing);
    }
}
}
