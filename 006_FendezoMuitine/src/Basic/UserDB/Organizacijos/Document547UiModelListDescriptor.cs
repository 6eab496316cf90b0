namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class Document547UiModelListDescriptor
    {
    }
}
