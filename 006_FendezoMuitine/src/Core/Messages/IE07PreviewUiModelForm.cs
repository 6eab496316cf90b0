using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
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
            return new IE07UiModelController(factory, document as ie07_1);
        }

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
            ie07Controller.BaseInfoContainer.UiDockStyle = UiDockStyle.Top;
            ie07Controller.PageFrameControl.UiDockStyle = UiDockStyle.Top;
            ie07Controller.PageFrameControl.Height = 370;
            return container;
        }
    }
}
