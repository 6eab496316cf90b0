namespace Fendezo.Muitine.Customs.Vd
{
    public class AddBisToVdUiModelController
    {
    }
}
