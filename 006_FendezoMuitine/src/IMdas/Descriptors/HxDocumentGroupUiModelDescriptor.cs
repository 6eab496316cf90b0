/*
 * Base for the bordered group descriptors: InitializeComponents adds a caption text box built from
 * Caption, GetControl gives the built control a fixed single border, and GetDocCaptionLabel
 * prepares subclass boxes. Because GetCaptionControl reads Caption during this
 * InitializeComponents, subclasses set Caption before calling base.InitializeComponents.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.IMdas.List;
using Fendezo.Muitine.Core.Document;
using System.Drawing;

namespace Fendezo.Muitine.IMdas.Descriptors
{
    public class HxDocumentGroupUiModelDescriptor<T> : MuitineDocumentUiModelDescriptor<T> where T : IUiModelController,new ()
    {
        public HxDocumentGroupUiModelDescriptor() : base()
        {

        }

        public HxDocumentGroupUiModelDescriptor(T controller):base(controller)
        {

        }

        public override IUiControl GetControl()
        {
            IUiControl result =  base.GetControl();
            result.UiBorderStyle = UiBorderStyle.FixedSingle;
            return result;
        }

        /// <summary>
        /// Changes the passed control itself, not a copy: its Caption and an 8-point sans-serif
        /// font are set and the same instance is returned; a null control throws.
        /// </summary>
        public IUiBindableControl GetDocCaptionLabel(string caption, IUiBindableControl control) { 
        IUiBindableControl result = control;
            result.Caption = caption;
            result.Font = new Font(FontFamily.GenericSansSerif, 8F);
            return result;
        }

        protected virtual IUiControl GetCaptionControl()
        {
           IUiBindableControl result = Factory.UserInterface.TextBoxes.CaptionTextBox;
            result.Font = new Font(FontFamily.GenericSansSerif, 8F);
            result.Text = Caption;
            return result;
        }

        public string Caption { get; set; }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(GetCaptionControl(), new Rectangle(2, 2, 150, 20));
            // The caption keeps its text's width (150 is its room), so a group is as wide as its boxes.
            LastAddedControl.AutoSize = true;
        }


    }

    
}
