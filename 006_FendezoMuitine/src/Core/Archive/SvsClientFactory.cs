namespace Fendezo.Muitine.Core.Archive
{
    public class SvsClientFactory : ISvsClientFactory
    {
    }
}
