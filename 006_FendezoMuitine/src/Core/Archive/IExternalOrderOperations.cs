namespace Fendezo.Muitine.Core.Archive
{
    public interface IExternalOrderOperations
    {
    }
}
