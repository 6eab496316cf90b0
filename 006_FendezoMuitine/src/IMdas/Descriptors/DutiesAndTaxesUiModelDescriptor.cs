/*
 * Lays out a bordered tax-base group: a list button beside the caption, DocVarious, labelled unit
 * and quantity boxes, and the document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class DutiesAndTaxesUiModelDescriptor : HxDocumentGroupUiModelDescriptor<TaxBaseInfoGroupUiModelController>
    {
    public DutiesAndTaxesUiModelDescriptor( TaxBaseInfoGroupUiModelController controller) : base(controller) { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("PapildomasMato");
        base.InitializeComponents();

        Add(controller.ListButton, new Rectangle(108, 1, 60, 19));
            // DocVarious covers x 2 to 172 at y 20, the same band the two labelled boxes are then
            // added into.
            Add(controller.DocVarious, new Rectangle(2, 20, 170, 20));

            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("QuantityUnits"), controller.MeasurementUnitAndQualifier), new Rectangle(2, 20, 50, 19));
            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("kiekis"), controller.QuantityTextBox), new Rectangle(54, 20, 82, 19));

            // x 172 is DocVarious's right edge (2 + 170).
            Add(controller.GetDocumentCaption("", 1), new Rectangle(172, 39, 2, 1));
        }
}
}
