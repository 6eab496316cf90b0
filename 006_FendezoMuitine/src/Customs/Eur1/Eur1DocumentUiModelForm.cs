/*
 * Builds the EUR.1 document form by having the form create a controller for the loaded document
 * and hand it to a descriptor that stacks three part descriptors at fixed vertical offsets. The
 * controller's state-change and tab-stop events drive the controls dispatcher. After a reload, the
 * same handlers are subscribed on the current controller and the dispatcher gets an Update(true).
 * Print opens a dialog with both sides selected, and Close disposes the controller's data source
 * after the base close.
 */
using System.Drawing;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.EUR1;

namespace Fendezo.Muitine.Customs.Eur1
{
    public class Eur1DocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<Eur1DocumentUiModelController>
    {
        public Eur1DocumentUiModelDescriptor(Eur1DocumentUiModelController controller) : base(controller) { }
        public Eur1DocumentUiModelDescriptor() { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Parts sit at y 0, 393 and 692, so the first gets 393 units and the second 299;
            // resizing a part means moving the offsets below it.
            Add(new Eur01PartUiModelDecriptor(controller), new Point(0, 0));
            Add(new Eur02PartUiModelDecriptor(controller), new Point(0, 393));
            Add(new Eur03PartUiModelDecriptor(controller), new Point(0, 692));
        }
    }

    public class Eur1DocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public Eur1DocumentUiModelForm(Eur1PackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem) { }

        public override string Title
        {
            get
            {
                return Lang.GetString("EUR1");
            }
        }

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            var controller = new Eur1DocumentUiModelController(factory, document);
            // Every state change asks the dispatcher for Update(false); only AfterReloadControls
            // passes true.
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            // The sender goes through an as-cast, so a sender that is not an IDocumentItem reaches
            // UpdateTabStops as null.
            controller.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            // Because of the as-cast, a controller of any other type gives the descriptor a null
            // controller.
            return new Eur1DocumentUiModelDescriptor(controller as Eur1DocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();

            // Subscribes the same two handlers as GetController on whatever controller the form
            // holds after the reload, then forces an Update(true) before the controller refreshes
            // its screen elements.
            var controller = this.Controller as Eur1DocumentUiModelController;
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            controller.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            ControlsDispatcher.Update(true);

            controller.UpdateScreenElements();
        }

        public override void Print()
        {
            UiSystem.ShowDialog(() =>
            {
                // OrmDataRow must be an Eur1Document, or document is null when passed to FromEur.
                var document = Controller.OrmDataRow as Eur1Document;

                var args = Eur1.Print.Eur1DocumentPrintArgs.FromEur(document);
                // Both sides are switched on after FromEur, overriding whatever it set.
                args.Print1stSide = true;
                args.Print2ndSide = true;

                var ui = new Eur1.Print.Eur1PrintUiModelForm(document, args);
                ui.Initialize(Factory);

                return ui.GetControl() as IUiForm;
            });
        }

        public override void Close()
        {
            // The data source is disposed only after base.Close has run.
            base.Close();
            (Controller as Eur1DocumentUiModelController).DataSource.Dispose();
        }
    }
}
