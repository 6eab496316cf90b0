namespace Fendezo.Muitine.Mdas.Messages
{
    public class EmvSystemExceptionXml
    {
    }
}
