namespace Fendezo.Muitine.Basic.Classification
{
    public class MsStorageHeadUiModelDescriptor
    {
    }
}
