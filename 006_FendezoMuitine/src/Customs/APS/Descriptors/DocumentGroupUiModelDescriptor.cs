/*
 * Generic descriptor for a bordered group of document controls. GetControl takes the base control
 * and gives it a fixed single border. InitializeComponents adds a caption text box in the top-left
 * corner showing Caption. GetDocCaptionLabel sets a given caption and an 8-point sans-serif font
 * on the control it is passed.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;


namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    public class DocumentGroupUiModelDescriptor<T> : MuitineDocumentUiModelDescriptor<T> where T : IUiModelController, new()
    {
        public DocumentGroupUiModelDescriptor() : base()
        {
        }

        public DocumentGroupUiModelDescriptor(T controller) : base(controller)
        {
        }

        public override IUiControl GetControl()
        {
            var docGroup = base.GetControl();
            docGroup.UiBorderStyle = UiBorderStyle.FixedSingle;
            return docGroup;
        }

        public IUiBindableControl GetDocCaptionLabel(string caption, IUiBindableControl control)
        {
            // The passed control itself is changed and returned, so the caller's instance carries
            // the new caption and font.
            var dynamicCaption = control;
            dynamicCaption.Caption = caption;
            dynamicCaption.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8F);
            return dynamicCaption;
        }

        protected virtual IUiControl GetCaptionControl()
        {
            // Caption is copied into the box once, when this runs. A later change to Caption does
            // not update the text.
            var caption = Factory.UserInterface.TextBoxes.CaptionTextBox;
            caption.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8F);
            caption.Text = Caption;
            return caption;
        }

        public string Caption { get; set; }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The caption box goes at (2,2) with size 150x20, after the base components.
            Add(GetCaptionControl(), new System.Drawing.Rectangle(2, 2, 150, 20));

        }
    }
}
