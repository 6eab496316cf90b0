/*
 * Lays out a bordered procedure group, picking its boxes by the data source's document kind, then
 * the document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class ProcedureUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public ProcedureUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public ProcedureUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Procedura");
        base.InitializeComponents();
            // Supplementary documents get only the two additional boxes, each 50 wide; other kinds
            // get all four (30, 30, 35, 35 wide).
            if(controller.DataSource.DocumentKind==MuitineDocumentType.Supplementary )
            {
            Add(controller.ProcedureAdd1TextBox, new Rectangle(2, 20, 50, 19));
            Add(controller.ProcedureAdd2TextBox, new Rectangle(54, 20, 50, 19));
            }
            else
            {
                Add(controller.Procedure1TextBox, new Rectangle(2, 20, 30, 19));
            Add(controller.Procedure2TextBox, new Rectangle(34, 20, 30, 19));
            Add(controller.ProcedureAdd1TextBox, new Rectangle(66, 20, 35, 19));
            Add(controller.ProcedureAdd2TextBox, new Rectangle(103, 20, 35, 19));
            }

            // x 140 is two past the four-box row's end (103 + 35); the two-box row ends at 104.
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(140, 39, 2, 2));
        }
}
}
