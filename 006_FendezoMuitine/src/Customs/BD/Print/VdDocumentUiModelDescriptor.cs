namespace Fendezo.Muitine.Customs.Bd.Print
{
    public class VdDocumentUiModelDescriptor
    {
    }
}
