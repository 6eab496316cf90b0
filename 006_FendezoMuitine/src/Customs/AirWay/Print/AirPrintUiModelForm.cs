/*
 * A print form built for one air waybill.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Print;

namespace Fendezo.Muitine.Customs.AirWay.Print
{    
    public class AirPrintUiModelForm : PrintUiModelFormBase
    {
        public AirPrintUiModelForm(AirDocument document) : base()
        {
            var printArgs = AirDocumentPrintArgs.FromAir(document);
            // Print arguments taken from the document are passed to a controller built with the UI
            // system's factory.
            Controller = GetController(UiSystem.Instance.Factory, printArgs);
        }        
    }
}
