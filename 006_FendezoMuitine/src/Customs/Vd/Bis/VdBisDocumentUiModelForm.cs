/*
 * Hosts the VD bis form for a BD document. It builds a VdBisDocumentUiModelController and its
 * descriptor, refreshes the controls dispatcher whenever the controller reports a document state
 * change, and opens a print dialog set up for VD bis output. A BDGood passed as a control
 * parameter selects the matching item, either in the controller being created or in one that
 * already exists. The form is offered only when its BDDocument data source has a good with VDWAS
 * set.
 */
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.Bd.Print;
using System.Net.Http;
using Fendezo.Muitine.Customs.BD;


namespace Fendezo.Muitine.Customs.Vd.Bis
{
    /// <summary>
    /// Класс формы задачи VD bis формирования.
    /// </summary>
    public class VdBisDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        #region Поля

        readonly BDDocument document;

        #endregion

        /// <summary>
        /// Конструктор формы.
        /// </summary>
        /// <param name="dispatcherItem">Элемент диспетчера документа.</param>
        public VdBisDocumentUiModelForm(BdPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
            this.document = this.document;
        }

        public override void SetControlParameters(string parameters)
        {
            // The base call runs first, so PassedParameters below reflects the parameters just
            // set. The cast of Controller relies on GetController having produced a
            // VdBisDocumentUiModelController.
            base.SetControlParameters(parameters);

            if (PassedParameters is BDGood && Controller != null)
                ((VdBisDocumentUiModelController)Controller).SetItemByGood(PassedParameters as BDGood);
        }

        /// <summary>
        /// Возвращает контрол данной модели, представленный в виде формы.
        /// </summary>
        /// <returns>Контрол данной модели, представленный в виде формы.</returns>
        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            return form;
        }

        public override string Title
        {
            get { return "VD BIS"; }
        }

        protected override void SetFormCaption()
        {
            base.SetFormCaption();
        }

        /// <summary>
        /// Создает контроллер модели
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            var controller = new VdBisDocumentUiModelController(factory, document);

            // Each document state change asks the controls dispatcher for an update with false,
            // unlike the single update with true after controls are reloaded.
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);

            // A good passed as a parameter is applied to the new controller here, which covers the
            // case that SetControlParameters skips while Controller is still null.
            if (PassedParameters is BDGood)
                controller.SetItemByGood(PassedParameters as BDGood);

            return controller;
        }

        /// <summary>
        /// Создает дескриптор модели
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return new VdBisDocumentUiModelDescriptor(controller as VdBisDocumentUiModelController);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override void AfterReloadControls()
        {
            base.AfterReloadControls();

            // The handlers are attached to whatever controller is in Controller after the base
            // reload. CloseForm hides this form's control.
            var controller = Controller as VdBisDocumentUiModelController;
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            controller.CloseForm += (sender, e) => Control.Hide();

            ControlsDispatcher.Update(true);
        }

        public override bool IsFormAvailable()
        {
            // The form is unavailable when there is no data source or when no good in the document
            // has VDWAS set. For example, a document with three goods, one of them marked VDWAS,
            // returns true.
            if (DispacherItem.DataSource == null)
                return false;

            if ((DispacherItem.DataSource as BDDocument).Goods.Exists(item => item.VDWAS))
                return true;

            return false;
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
        }

        public override void Print()
        {
            base.Print();

            // The dialog factory reads the current document from the controller when the dialog is
            // built. PrintNone is called before the two VD flags are set, so those flags are
            // applied after anything it resets. Then a BD print form is opened with those
            // arguments.
            UiSystem.ShowDialog(() =>
            {
                var document = Controller.OrmDataRow as BDDocument;
                var printArgs = BdDocumentPrintArgs.FromVdBis(document);

                printArgs.PrintNone();
                printArgs.PrintVdBis = true;
                printArgs.IsPrintVdVisible = true;

                var printForm = new BdPrintUiModellForm(document, printArgs);
                printForm.Initialize(Factory);

                return printForm.GetControl() as IUiForm;
            });
        }
    }
}
