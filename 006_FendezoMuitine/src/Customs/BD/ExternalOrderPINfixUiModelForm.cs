namespace Fendezo.Muitine.Customs.BD
{
    public class ExternalOrderPINfixUiModelForm
    {
    }
}
