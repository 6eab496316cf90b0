/*
 * Lays out a bordered group for a document controller's representative controls in three rows:
 * status, EORI and two small buttons to the right of the caption; the name box across the width;
 * then phone and e-mail. Labelled boxes pass through GetDocCaptionLabel, which sets their caption
 * and font in place.
 */
using System.Drawing;
using System.Text;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class HxAtstovasUiModelDescriptor : HxBorderUiModelDescriptor
    {
    public HxAtstovasUiModelDescriptor(HxDocumentUiModelController controller) : base(controller) { }

     public HxAtstovasUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Atstovas");
        base.InitializeComponents();
        // The first row starts at x 304, right of the caption's 150-wide slot at (2, 2).
        Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("Statusas"), controller.RepresentativeControls.DeclarantTypeTextBox), new Rectangle(304, 3, 27, 19));

            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("EORI"), controller.RepresentativeControls.EoriNrTextBox), new Rectangle(333, 3, 110, 19));

            Add(controller.RepresentativeControls.LtButton, new Rectangle(445, 2, 15, 20));

            Add(controller.RepresentativeControls.UzButton, new Rectangle(460, 2, 15, 20));

            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("Pavadinimas/VardasPavarde"), controller.RepresentativeControls.ContactNameTextBox), new Rectangle(2, 24, 472, 19));

            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("ContactPhone"), controller.RepresentativeControls.ContactPhoneTextBox), new Rectangle(2, 45, 158, 19));
            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("EMail"), controller.RepresentativeControls.ContactEmailAddressTextBox), new Rectangle(162, 45, 312, 19));

            // x 476 is two past the right edge of the name and e-mail boxes (2 + 472); y 64 is the
            // last row's bottom (45 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(476, 64, 2, 1));
        }
}
}
