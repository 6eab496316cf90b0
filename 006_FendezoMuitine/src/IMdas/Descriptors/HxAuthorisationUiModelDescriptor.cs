/*
 * Lays out a bordered authorisation group: a list button beside the caption, DocVarious, a type
 * picker and labelled number and holder boxes on one row, then the document caption control
 * shifted right by the constructor's extra width.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class HxAuthorisationUiModelDescriptor : HxDocumentGroupUiModelDescriptor<AuthorisationUiModelController>
    {
        /// <summary>
        /// Extra x offset for the document caption control; the constructor is the only place that
        /// sets it.
        /// </summary>
        int ilgis = 0;
    public HxAuthorisationUiModelDescriptor(AuthorisationUiModelController controller,int i) : base(controller) 
    {
            ilgis = i;
    }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Authorisation");
        base.InitializeComponents();
            Add(controller.ListButton, new Rectangle(254, 1, 60, 19));

            Add(controller.DocVarious, new Rectangle(2, 22, 303, 21));

            Add(controller.TypePicker, new Rectangle(2, 22, 40, 19));
            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("Numeris"), controller.ReferenceTextBox), new Rectangle(44, 22, 165, 19));

            Add(GetDocCaptionLabel(Fendezo.Klevas.Lang.GetString("Turetojas"), controller.HolderOfAuthorisationTextBox), new Rectangle(211, 22, 102, 19));

            // ilgis 0 puts it at x 469, ilgis 30 at 499.
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(469+ilgis, 40, 2, 1));
        }
}
}
