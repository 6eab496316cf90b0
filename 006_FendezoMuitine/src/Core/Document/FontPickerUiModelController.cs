/*
 * Edits a single font name in a normal-style form. The form builds its controller in edit mode
 * from the FontDataSource row. The descriptor lambda then receives that controller and lays out
 * one labelled row that holds the controller's FontPicker.
 */
using System.Text;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Document
{
    public class FontDataSource : OrmEntityRow
    {
        public string FontName { get; set; }
    }

    public class FontPickerUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// The controller is cast with as, so the descriptor gets null if a different controller
        /// type is passed in.
        /// </summary>
        public FontPickerUiModelForm() : base((controller) => new FontPickerUiModelDescriptor(controller as FontPickerUiModelController))
        {
            UiFormStyle = UiFormStyle.Normal;
            Text = Lang.GetString("Sriftas");
        }

        /// <summary>
        /// A data source that is not a FontDataSource reaches the controller as null.
        /// </summary>
        protected override IUiModelController GetController(Factory factory, Klevas.Core.Orm.OrmEntityRowCore dataSource)
            => new FontPickerUiModelController(factory, dataSource as FontDataSource) { IsEditMode = true };

        protected override int AcceptChangesWarnBox()=> 2;
    }

    public class FontPickerUiModelDescriptor : UiModelDescriptor<FontPickerUiModelController>
    {
        public FontPickerUiModelDescriptor(FontPickerUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            // The base components are laid out first, so the font row comes after them.
            base.InitializeComponents();

            this.Add(Lang.GetString("Sriftas"), columns: 1, editableLabel:false)
                .Add(controller.FontPicker, columnSpan: false)
                .Add(new UiModelNextLine(), columnSpan: false);
        }
    }
}
