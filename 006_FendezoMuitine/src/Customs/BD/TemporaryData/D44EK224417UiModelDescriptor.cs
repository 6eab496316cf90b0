namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class D44EK224417UiModelDescriptor
    {
    }
}
