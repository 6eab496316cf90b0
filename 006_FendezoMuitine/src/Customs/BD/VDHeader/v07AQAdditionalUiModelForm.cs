namespace Fendezo.Muitine.Customs.BD.VDHeader
{
    public class v07AQAdditionalUiModelForm
    {
    }
}
