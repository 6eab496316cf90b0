namespace Fendezo.Muitine.Core.Messages
{
    public class IE072ListUiModelDescriptor
    {
    }
}
