/*
 * Lays out a bordered group with the customs office picker of a document controller, followed by
 * the document caption control.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.IMdas.Descriptors
{
    public class HxCustomsUiModelDescriptor : HxBorderUiModelDescriptor
    {
        public HxCustomsUiModelDescriptor(HxDocumentUiModelController controller) : base(controller) { }

        public HxCustomsUiModelDescriptor() : base() { }

        protected override void InitializeComponents()
        {
            this.Caption = Fendezo.Klevas.Lang.GetString("PaskirtiesIstaiga");
            base.InitializeComponents();

            Add(controller.CustomsOfficeOfImportPicker, new Rectangle(2, 20, 205, 19));
            // x 209 is two past the picker's end (2 + 205); y 39 is its bottom (20 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(209, 39, 2, 1));
        }
    }
}
