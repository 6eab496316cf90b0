/*
 * Lays out the import dialog as a titled separator, a labelled row holding the controller's
 * OldMuitineFolderPicker, an empty group, and a red italic note line.
 */
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Warehouse
{
    public class ImportFromWarehouseUiModelDescriptor(ImportDataFromWarehouseUiModelController controller) : UiModelDescriptor<ImportDataFromWarehouseUiModelController>(controller)
    {
        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(new UiModelGroupSeparator(Klevas.Lang.GetString("DataOfTheProgram")));

            // Reading OldMuitineFolderPicker creates the picker lazily, so the controller's
            // InitializeControls must already have run.
            Add(Klevas.Lang.GetString("ImportFromOldWarehouseArchive"), 1).Add(controller.OldMuitineFolderPicker).Add(new UiModelNextLine());
            
            Add(new UiModelGroupSimple()).Add(new UiModelNextLine());

            // The note is built from two localized strings, prefixed with an asterisk.
            Add(GetCaptionBox(@$"*{Klevas.Lang.GetString("Pastaba")}. {Klevas.Lang.GetString("ThisProcessCanTakeAWhile")}")).Add(new UiModelNextLine());
        }

        private IUiControl GetCaptionBox(string text)
        {
            var box = Factory.UserInterface.TextBoxes.CaptionTextBox;
            box.Text = text;
            box.UiPadding = new UiPadding(3);

            // ReSharper disable once RedundantAssignment
            var oldFontStyle = ((IUiBindableControl)box).Font.Style;
            // This Font constructor keeps the family and size of the current font and only changes
            // the style to italic.
            box.Font = new Font(box.Font, FontStyle.Italic);

            box.ForeColor = Color.Red;
            return box;
        }
    }
}
