/*
 * Provides the EUR.1 print title-page editor over an Eur1Parameters object taken from the
 * document's Eur1HomePageParameters. The controller defines six controls as Lazy values, each
 * built only when its property is first read. The descriptor reads just the country caption and
 * text box, so the font picker and date captions are never created here. The form shows these on a
 * white background and counts as available only with a data source. Its print dialog forces the
 * second side on.
 */
using System;
using System.Drawing;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.EUR1;

namespace Fendezo.Muitine.Customs.Eur1
{
    public class Eur1PrintHomePageUiModelController : MuitineDocumentUiModelController<Eur1Parameters>
    {
        /// <summary>
        /// Each field stays null until InitializeControls assigns it, so reading a control property
        /// earlier throws NullReferenceException.
        /// </summary>
        private Lazy<IUiControl> sriftasCaption;
        private Lazy<IUiControl> sriftasPickerBox;
        private Lazy<IUiControl> dateBeginCaption;
        private Lazy<IUiControl> dateCaptionBox;
        private Lazy<IUiControl> eur02SCaptionBox;
        private Lazy<IUiControl> eur02STextBox;

        public Eur1PrintHomePageUiModelController() { }

        public Eur1PrintHomePageUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
            // The explicit cast throws InvalidCastException when the row is not Eur1Parameters.
            this.dataSource = (Eur1Parameters)dataEngine;
        }

        public IUiControl SriftasCaption
        {
            get
            {
                return sriftasCaption.Value;
            }
        }

        public IUiControl SriftasPickerBox
        {
            get
            {
                return sriftasPickerBox.Value;
            }
        }

        public IUiControl DateBeginCaption
        {
            get
            {
                return dateBeginCaption.Value;
            }
        }

        public IUiControl DateCaptionBox
        {
            get
            {
                return dateCaptionBox.Value;
            }
        }

        public IUiControl Eur02SCaptionBox
        {
            get
            {
                return eur02SCaptionBox.Value;
            }
        }

        public IUiControl Eur02STextBox
        {
            get
            {
                return eur02STextBox.Value;
            }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            sriftasCaption = new Lazy<IUiControl>(() =>
            {
                IUiControl ctrl = GetDocumentCaption(Lang.GetString("SriftasTituliniameLape"));
                return ctrl;
            });

            sriftasPickerBox = new Lazy<IUiControl>(() =>
            {
                FontUiModelPicker fontPicker = new FontUiModelPicker();
                // The same Eur_FontName binding is set on the picker model and again on the
                // control it returns, and the control's width is fixed at 200.
                fontPicker.SetBinding(this.dataSource, "Eur_FontName");
                fontPicker.Initialize(this.Factory);
                IUiBindableControl ctrl = (IUiBindableControl)fontPicker.GetControl();
                ctrl.SetBinding(this.dataSource, "Eur_FontName");
                
                ctrl.Width = 200;

                return ctrl;
            });

            dateBeginCaption = new Lazy<IUiControl>(() =>
            {
                IUiControl ctrl = GetDocumentCaption(Lang.GetString("Imtinai"));
                // Three of the captions are coloured blue; the font caption keeps the default
                // colour.
                ctrl.ForeColor = Color.Blue;
                return ctrl;
            });

            dateCaptionBox = new Lazy<IUiControl>(() =>
            {
                IUiControl ctrl = GetDocumentCaption(Lang.GetString("GaliojaMIIsvykimoDataIki"));
                ctrl.ForeColor = Color.Blue;
                return ctrl;
            });

            eur02SCaptionBox = new Lazy<IUiControl>(() =>
            {
                IUiControl ctrl = GetDocumentCaption(Lang.GetString("IsvykimoSalisYs"));
                ctrl.ForeColor = Color.Blue;
                return ctrl;
            });

            // dataSource.Eur02S is read when the text box is first requested, not when
            // InitializeControls runs.
            eur02STextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Eur02S, 0, 600, null));
        }

        private void FillFromEur()
        {
        }
    }

    public class Eur1PrintHomePageUiModelDescriptor : MuitineDocumentUiModelDescriptor<Eur1PrintHomePageUiModelController>
    {
        public Eur1PrintHomePageUiModelDescriptor(Eur1PrintHomePageUiModelController controller) : base(controller) { }

        public Eur1PrintHomePageUiModelDescriptor() { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Edit mode is set before the Add calls read the properties, which is when the Lazy
            // factories build the two controls.
            this.controller.IsEditMode = true;

            // The caption spans x 6 to 126 and the text box spans x 160 to 544 on the same row at
            // y 81; the box is two units taller than the caption.
            Add(controller.Eur02SCaptionBox, new Rectangle(6, 81, 120, 19));
            Add(controller.Eur02STextBox, new Rectangle(160, 81, 384, 21));
        }
    }

    public class Eur1PrintHomePageUiModelForm : MuitineDocumentUiModelForm
    {
        public Eur1PrintHomePageUiModelForm(Eur1PackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem) { }

        public override string Title
        {
            get
            {
                return "EUR.1";
            }
        }

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            // The document must be an Eur1Document, or the property access throws. The controller
            // then edits its Eur1HomePageParameters rather than the document head.
            Eur1PrintHomePageUiModelController controller = new Eur1PrintHomePageUiModelController(factory, (document as Eur1Document).Eur1HomePageParameters);

            // Unlike the main EUR.1 form, no tab-stop handler is subscribed, only the state-change
            // update.
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            controller.IsEditMode = true;
            return controller;
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return new Eur1PrintHomePageUiModelDescriptor(controller as Eur1PrintHomePageUiModelController);
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();

            var controller = this.Controller as Eur1PrintHomePageUiModelController;
            // After a reload the state-change handler is subscribed on the current controller,
            // followed by a full Update(true) and a screen refresh.
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            ControlsDispatcher.Update(true);

            controller.UpdateScreenElements();
        }

        public override bool IsFormAvailable()
        {
            // The form is offered only when the dispatcher item has a data source.
            return DispacherItem.DataSource != null;
        }

        public override IUiControl GetControl()
        {
            IUiControl form = base.GetControl();
            // The white background is set on the control the base builds, on every GetControl
            // call.
            form.BackColor = Color.White;
            return form;
        }

        public override void Print()
        {
            UiSystem.ShowDialog(() =>
            {
                // The parameters lead back to their Eur1Document, which supplies both the print
                // arguments and the print form.
                var params1 = Controller.OrmDataRow as Eur1Parameters;

                var args = Eur1.Print.Eur1DocumentPrintArgs.FromEur(params1.Eur1Document);
                // Only the second side is forced on; Print1stSide keeps whatever FromEur set.
                args.Print2ndSide = true;

                var ui = new Eur1.Print.Eur1PrintUiModelForm(params1.Eur1Document, args);
                ui.Initialize(Factory);

                return ui.GetControl() as IUiForm;
            });            
        }
    }
}
