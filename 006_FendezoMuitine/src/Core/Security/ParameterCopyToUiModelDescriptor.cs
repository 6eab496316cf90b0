namespace Fendezo.Muitine.Core.Security
{
    public class ParameterCopyToUiModelDescriptor
    {
    }
}
