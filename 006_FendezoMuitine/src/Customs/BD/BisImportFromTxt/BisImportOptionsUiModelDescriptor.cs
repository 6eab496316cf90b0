/*
 * Lays out the options panel of the text import dialog: a remark label, the options file field
 * with its edit button, the separator choice and, only when the data source is BisImportOptions,
 * two row-splitting checkboxes with their labels. Every control is taken from the shared
 * BisImportUiModelController, so the panel edits the same ImportOptions as the main dialog. The
 * controller builds this descriptor when its OptionsContainer property is first read.
 */
using System.Drawing;
using System.Text;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class BisImportOptionsUiModelDescriptor : MuitineDocumentUiModelDescriptor<BisImportUiModelController>
    {
        public BisImportOptionsUiModelDescriptor(BisImportUiModelController controller) : base(controller)
        {
        }

        public BisImportOptionsUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            string listString;

            // Only a VehicleImportOptions source chooses between the two list suffixes, and any
            // ListName other than "D21", null included, takes the L18 one. Every other source gets
            // the BD suffix.
            if(controller.DataSource is VehicleImportOptions vehicleImport)
                listString = vehicleImport.ListName == "D21" ? " L21 sąrašą": " L18 sąrašą";
            else
                listString = " BD";

            Add(controller.GetLabelControl(Lang.GetString(Msg.TxtImportOptionsRemark) + listString), new Rectangle(12, 14, 324, 48));
            
            Add(controller.OptionsFileInput, new Rectangle(12, 66, 324, 24));
            Add(controller.OptionsFileEditButton, new Rectangle(132, 94, 84, 24));

            Add(controller.GetLabelControl(Lang.GetString(Msg.TxtImportSeparatorLabel)), new Rectangle(12, 130, 236, 17));
            Add(controller.SeparatorOptionGroup, new Rectangle(249, 129, 40, 40));
            Add(controller.SeparatorTextBox, new Rectangle(291, 148, 20, 22));

            if (controller.DataSource is BisImportOptions)
            {
                Add(controller.ItemNameToRowsCheckBox, new Rectangle(12, 170, 17, 17));
                Add(controller.GetLabelControl(Lang.GetString(Msg.SetItemNameTo2RowsLabel)), new Rectangle(31, 169, 248, 17));

                Add(controller.ItemPlaceDescriptionToRowsCheckBox, new Rectangle(12, 186, 17, 17));
                Add(controller.GetLabelControl(Lang.GetString(Msg.SetItemPlacesDescriptionTo2Rows)), new Rectangle(31, 186, 248, 17));
            }
        }
    }
}
