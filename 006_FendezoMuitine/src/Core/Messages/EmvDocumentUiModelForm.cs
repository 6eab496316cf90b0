using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The document's page of customs messages: its trader log record (the record whose
    /// cbdidnr is the document's identity, else whose LRN is its registration number) with the
    /// messages sent and received.
    /// </summary>
    public class EmvDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public EmvDocumentUiModelForm(PackageManagerUiDispacherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        public override string Title => Lang.GetString("EmVartai");

        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            var identity = document?.IdentityString;
            var log = string.IsNullOrEmpty(identity) ? null
                : OrmEntityRowCore.CreateRecord<TraderLog>(MuitineApplication.Environment, new Expression().Eq(nameof(TraderLog.cbdidnr), identity));
            // A document sent under its registration number (an arrival under its MRN) has the record of that LRN.
            if (log == null && !string.IsNullOrEmpty(document?.RegistrationNumber))
                log = OrmEntityRowCore.CreateRecord<TraderLog>(MuitineApplication.Environment, new Expression().Eq(nameof(TraderLog.LRN), document.RegistrationNumber));
            return new MdasPreviewUiModelController(factory, log ?? new TraderLog());
        }

        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            return null;
        }

        protected override IUiContainer GetCustomContainer(IUiModelController controller)
        {
            var preview = (MdasPreviewUiModelController)controller;
            var panel = Factory.UserInterface.Containers.Panel;
            panel.MustCreateDockedControls = false;
            panel.AddControl(preview.BaseInfoContainer);
            panel.AutoSize = false;
            panel.UiDockStyle = UiDockStyle.Fill;
            panel.Initialize();
            preview.LoadSplitterDistances();
            return panel;
        }
    }
}
