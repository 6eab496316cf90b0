/*
 * Lays out the editing controls of one BD document part over the Bnd12 background image, putting
 * each control of the controller at a fixed pixel rectangle. Date pickers and the number fields
 * come first, in the same places for every document. The rest depends on state read while laying
 * out: the procedure code D001 in the header, a cloud PIN or SVS origin, and whether the DTAR
 * module is active for an administrator. The controller owns the controls, and this class only
 * decides which of them are added and where.
 */
using System;
using System.Windows.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Document;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Customs.Bd.Bnd13;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Customs.Bd
{
    public class Bnd12UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Bnd12UiModelController>
    {
        public Bnd12UiModelDecriptor(Bnd12UiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            // The base setup runs before any control of this part is added.
            base.InitializeComponents();
                        
            BackgroundImage = BitmapResources.Bnd12;
            // Each Add returns an object that takes the next Add, so a chain places several
            // controls in one statement.
            Add(controller.D011Picker, new Rectangle(2, 24, 39, 21))
                .Add(controller.D012Picker, new Rectangle(42, 24, 26, 21))
                .Add(controller.D013Picker, new Rectangle(69, 24, 58, 21));

            // The TIR date caption and field are placed only when the procedure code D001 is "TR",
            // the field right after its caption and left of the additional-data button at x 300.
            if (controller.DataSource.Header.D001.Value == "TR")
            {
                Add(controller.TIRDateCaption, new Rectangle(134, 64, 77, 21));
                Add(controller.DTIRDate, new Rectangle(212, 64, 80, 20)); 
            }            

            Add(controller.D031TextBox, new Rectangle(1, 67, 29, 21))
                .Add(controller.D032TextBox, new Rectangle(31, 67, 37, 21))
                .Add(controller.D04IntegerTextBox, new Rectangle(76, 67, 48, 21))
                .Add(controller.D05IntegerTextBox, new Rectangle(11, 101, 48, 21))
                .Add(controller.D06IntegerTextBox, new Rectangle(69, 101, 82, 21))
                .Add(controller.D07TextBox, new Rectangle(153, 101, 216, 21));

            // The PIN box is placed when the header has a cloud PIN or the document was made by
            // SVS software; its x of 260 starts just right of the L0AD fields, which end at 134 +
            // 123 = 257.
            if (!controller.DataSource.Header.CCCloudPin.IsEmpty() || controller.DataSource.IsMadeSVSSoftware) Add(controller.PinTextBox, new Rectangle(260, 19, 80, 21));
            // L0ADDateBox and L0ADTextBox are given the same rectangle, so both occupy one slot.
            Add(controller.L0ANTextBox, new Rectangle(134, 40, 226, 21))                
                .Add(controller.L0ADDateBox, new Rectangle(134, 19, 123, 21))
                .Add(controller.L0ADTextBox, new Rectangle(134, 19, 123, 21));
                              

            if (controller.DataSource.Header.D001.Value == "TR") {
                Add(controller.AdditionalDataButton, new Rectangle(300, 62, 56, 22));
            } else {
                // For codes other than TR and ST, the L0AM picker takes the slot at (134, 64) that
                // TR gives to the TIR date caption; ST leaves it empty.
                if (controller.DataSource.Header.D001.Value != "ST") Add(controller.L0AMPicker, new Rectangle(134, 64, 123, 21));
                // With DTAR active and an administrator user, the additional-data button moves
                // left to x 262 so the DTAR edit button fits at x 320 to 366; otherwise it stays
                // at x 300.
                if(MuitineApplication.Environment.DtarModule.IsActive && MuitineApplication.Environment.UserManager.IsAdministrator) {
                    Add(controller.AdditionalDataButton, new Rectangle(262, 61, 56, 22));
                    Add(controller.DtarEditButton, new Rectangle(320, 61, 46, 22));
                } else {
                    Add(controller.AdditionalDataButton, new Rectangle(300, 61, 56, 22));
                }                
            }            
        }
    }    
}
