namespace Fendezo.Muitine.Customs.BD.Header
{
    public class PirminisDocument547UiModelListDescriptor
    {
    }
}
