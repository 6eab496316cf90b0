/*
 * Shows and edits an air waybill. The form makes an AirDocumentUiModelController and a descriptor
 * that places five section descriptors at fixed points on the page. The controller's
 * DocumentStateChanged and TabStopRefresh events drive ControlsDispatcher, which refreshes
 * controls and tab order. Printing opens a modal print form for the current document, and closing
 * the form disposes the controller's data source.
 */
using Fendezo.Framework.Core;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.AirWay.Print;
using System.Drawing;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<AirDocumentUiModelController>
    {
        public AirDocumentUiModelDescriptor(AirDocumentUiModelController controller) : base(controller)
        {
        }

        public AirDocumentUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Sections are stacked at y 0, 407, 567 and 856; the last two share row 856, with the
            // second moved 270 to the right.
            Add(new Air11UiModelDecriptor(controller), new Point(0, 0));
            Add(new Air12UiModelDecriptor(controller), new Point(0, 407));
            Add(new Air20UiModelDecriptor(controller), new Point(0, 567));
            Add(new Air31UiModelDecriptor(controller), new Point(0, 856));
            Add(new Air32UiModelDecriptor(controller), new Point(270, 856));
        }
    }

    public class AirDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public AirDocumentUiModelForm(AirPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }
        public override string Title
        {
            get
            {
                return Lang.GetString("OrlaivioVaztarastis");
            }
        }

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            var controller = new AirDocumentUiModelController(factory, document);
            // A change in document state triggers a partial refresh (false); a full refresh (true)
            // happens only after controls are reloaded.
            controller.DocumentStateChanged += (sender, e) =>
            {
                ControlsDispatcher?.Update(false);
            };
            controller.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            return controller;

        }
        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return new AirDocumentUiModelDescriptor(controller as AirDocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();
            // The handlers are attached again to the controller present after the reload, then a
            // full dispatcher update runs before screen elements are refreshed.
            var controller = (Controller as AirDocumentUiModelController);
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            controller.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            ControlsDispatcher.Update(true);
            controller.UpdateScreenElements();
        }

        public override void Print()
        {
            // The dialog builds its print form lazily from the controller's current row, read as
            // an AirDocument.
            UiSystem.ShowDialog(() =>
            {
                var orm = Controller.OrmDataRow as AirDocument;
                var formPasirinkimas = new AirPrintUiModelForm(orm);
                formPasirinkimas.Initialize(Factory);
                return formPasirinkimas.GetControl() as IUiForm;
            });
        }

        public override void Close()
        {
            // The controller's data source is disposed only after the base close has finished.
            base.Close();
            (Controller as AirDocumentUiModelController).DataSource.Dispose();
        }
    }    
}
