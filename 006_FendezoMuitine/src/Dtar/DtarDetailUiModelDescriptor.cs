namespace Fendezo.Muitine.Dtar
{
    public class DtarDetailUiModelDescriptor
    {
    }
}
