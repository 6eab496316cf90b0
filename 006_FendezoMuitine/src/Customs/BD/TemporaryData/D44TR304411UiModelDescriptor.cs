namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class D44TR304411UiModelDescriptor
    {
    }
}
