using Fendezo.Muitine.Core.Print;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxDocumentPrintArgs : DocumentPrintArgsBase
    {
    }
}
