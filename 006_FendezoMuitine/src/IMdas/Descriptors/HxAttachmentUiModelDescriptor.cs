/*
 * Wraps the bordered attachments group and an attachment list in one auto-sized panel. GetControl
 * moves the group's border onto the panel, builds the list from the controller's data source and
 * its Attachment collection, docks both to the top and adds the list before the group.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;
using System.Text;

namespace Fendezo.Muitine.IMdas.Descriptors
{
    public class HxAttachmentUiModelDescriptor : HxBorderUiModelDescriptor
    {
        public HxAttachmentUiModelDescriptor(HxDocumentUiModelController controller) : base(controller) 
        {

        
        }

        public HxAttachmentUiModelDescriptor() : base() { }

        protected override void InitializeComponents()
        {
            this.Caption = Fendezo.Klevas.Lang.GetString("Priedai");
            base.InitializeComponents();
            
        }

        public override IUiControl GetControl()
        {
            IUiContainer panel = Factory.UserInterface.Containers.Panel;
            panel.AutoSize = true;

            // base.GetControl must yield an IUiContainer; otherwise grp is null and the next line
            // throws.
            IUiContainer grp = base.GetControl() as IUiContainer;
            panel.UiBorderStyle = grp.UiBorderStyle;
            // Clearing the group's own border leaves the panel's as the only frame drawn around
            // list and group.
            grp.UiBorderStyle = UiBorderStyle.None;

            AttachmentsUiModelListDescriptor descriptor = new AttachmentsUiModelListDescriptor(controller.DataSource, controller.DataSource.Attachment);
            descriptor.Initialize(Factory);
            descriptor.AutoHeight = true;
            IUiContainer lstList = descriptor.GetControl() as IUiContainer;
            grp.UiDockStyle = UiDockStyle.Top;
            lstList.UiDockStyle = UiDockStyle.Top;
            lstList.AutoSize = true;

            panel.AddControl(lstList);
            panel.AddControl(grp);

            return panel;
        }
        
    }
}
