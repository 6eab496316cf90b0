/*
 * Edit controller for one D44Attachment that creates its file panel, name box and description box
 * lazily, so each is built only on the first read of its property. InitializeControls must run
 * before any of those properties is read, since it creates the Lazy wrappers. Attaching a file
 * re-reads the name box binding. GetControlByDataSource maps two layout names to the boxes, and
 * Save stores the attachment's storage item before the base save.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD.Goods.D44;
using System;
using System.Drawing;
using System.Threading.Tasks;


namespace Fendezo.Muitine.Customs.Bd
{
    public class D44AttachedDocumentUiModelController : MuitineUiModelController<D44Attachment>
    {
        private Lazy<IUiControl> attachFileContainer;
        private Lazy<IUiBindableControl> nameTextBox;
        private Lazy<IUiBindableControl> descriptionTextBox;


        public IUiBindableControl NameTextBox => nameTextBox.Value;
        public IUiBindableControl DescriptionTextBox => descriptionTextBox.Value;
        public IUiControl AttachFileContainer => attachFileContainer.Value;

        public D44AttachedDocumentUiModelController(Factory factory, D44Attachment dataSource)
           : base(factory, dataSource)

        {
           
        }

        public D44AttachedDocumentUiModelController()
        {

        }

        /// <summary>
        /// Null until AttachFileContainer is first read, because the lazy factory for that panel
        /// creates it.
        /// </summary>
        public AttachFileUserControl AttachFileModel { get; private set; }


        protected override void InitializeControls()
        {
            base.InitializeControls();


            attachFileContainer = new Lazy<IUiControl>(
                 () =>
                 {

                     AttachFileModel = new AttachFileUserControl(dataSource);
                     AttachFileModel.Initialize(Factory);
                     // Refreshes the name box so it shows the current FileName value after a file
                     // is attached.
                     AttachFileModel.FileAttached += () =>
                     {
                         RefreshControls();
                     };
                     var attachFileControl = AttachFileModel.GetControl();
                     attachFileControl.Resizable = true;

                     return attachFileControl;

                 });


            nameTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // Both boxes cap input at 600 characters; the description box is also resizable
                // and starts at 600 by 42.
                var textbox = GetDocumentTextBox(dataSource.FileName, 0, MaxLength: 600);
                textbox.Caption = Klevas.Lang.GetString("Pavadinimas");
                return textbox;
            });

            descriptionTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var descriptionTB = GetDocumentEditBox(dataSource.Description, 0, MaxLength: 600);
                descriptionTB.Caption = Klevas.Lang.GetString("Aprasymas");
                descriptionTB.Resizable = true;
                descriptionTB.Size = new Size(600, 42);

                return descriptionTB;
            });
        }
        void RefreshControls() => NameTextBox.UpdateBinding();
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Names are compared ignoring case, so "fileNamePlain" matches; any other name yields
            // null.
            if (dataSource.Equals("FileNamePlain", StringComparison.OrdinalIgnoreCase))
                return base.GetControl("FileNameTextBox", "", NameTextBox, NameTextBox);

            if (dataSource.Equals("DescriptionPlain", StringComparison.OrdinalIgnoreCase))
                return base.GetControl("DescriptionTextBox", "", DescriptionTextBox, DescriptionTextBox);

            return null;
        }

        public override Task Save()
        {
            // The storage item is written first, then the base save runs.
            this.dataSource.SaveStorageItem();
            return base.Save();
        }
    }
}
