namespace Fendezo.Muitine.Customs.Vd
{
    public class AddBissToVdUiModelForm
    {
    }
}
