/*
 * A popup edit form for MIF data. GetController wraps a BDDocument, or otherwise a BDGood, into
 * MIF data, starts editing and takes the edit mode from the document's CanSave. GetDataDescriptor
 * then picks the good or declaration layout by IsGoodData and initializes it. GetControl fixes the
 * form size.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd.MIF
{


    public class MIFUiModelForm : UiModelSimpleEditForm
    {
        public MIFUiModelForm()
            : base()
        {
            this.UiFormStyle = UiFormStyle.Popup;
            this.Text = Klevas.Lang.GetString("MuitinioIvertinimoForma");
        }

        protected override string GetAdditionalCaption(OrmEntityRowCore dataSource)
        {
            // Good-level data gets a caption with the good's D321 value; anything else gets the
            // general-part caption.
            MIFData mif = dataSource as MIFData;
            if (mif.IsGoodData)
            {
                return Fendezo.Klevas.Lang.GetString("PrekeNr", mif.Good.D321.Value);
            }
            else
                return Fendezo.Klevas.Lang.GetString("BendraDalis");
        }


        protected override IUiContainer GetCommandsPanel()
        {
            return base.GetCommandsPanel();

        }

        private IUiControl GetBottomControl()
        {
            IUiInputContainer container = Factory.UserInterface.Containers.InputContainer;

            container.Initialize(1, 1);

            container.AddControl((this.Controller as MIFUiModelController).HelpButton);
            container.Height = 21;

            return container;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            MIFData data;

            // Any source that is not a BDDocument is cast as a BDGood.
            if (dataSource is BDDocument)
                data = new BdMifData(dataSource as BDDocument);
            else
                data = new GoodMifData(dataSource as BDGood);

            // BeginEdit is called before the controller receives the data.
            data.BeginEdit();

            MIFUiModelController controller = new MIFUiModelController(factory, data);
            // Edit mode is false when the source is not a BDDocumentBase or has no Bd.
            controller.IsEditMode = (dataSource as BDDocumentBase)?.Bd?.CanSave ?? false;

            return controller;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            MIFUiModelDescriptor descriptor;

            MIFUiModelController controller = this.Controller as MIFUiModelController;

            // The layout matches the data level that GetController chose.
            if (controller.DataSource.IsGoodData)
                descriptor = new GoodMIFUiModelDescriptor(this.Controller as MIFUiModelController);
            else
                descriptor = new BdMIFUiModelDescriptor(this.Controller as MIFUiModelController);

            // The handler is subscribed before Initialize, so any update request raised from then
            // on reaches the form.
            descriptor.UpdateScreenElementsRequest += () => this.UpdateScreenElements();
            descriptor.Initialize(this.Factory);

            return descriptor;
        }

        private void UpdateScreenElements()
        {

        }

        public override IUiControl GetControl()
        {
            IUiForm form = base.GetControl() as IUiForm;

            // Automatic sizing is turned off so the fixed size set below holds: 750 by 680, never
            // smaller than 700 by 650.
            form.AutoSize = false;
            form.AutoAdjustDimensions = false;

            this.UpdateScreenElements();

            form.MinimumSize = new System.Drawing.Size(700, 650);

            form.Size = new System.Drawing.Size(750, 680);

            return form;

        }
    }
}
