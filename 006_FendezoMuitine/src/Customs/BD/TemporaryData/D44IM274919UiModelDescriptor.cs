namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class D44IM274919UiModelDescriptor
    {
    }
}
