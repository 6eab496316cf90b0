namespace Fendezo.Muitine.Core.Messages
{
    public interface ITraderParameters
    {
    }
}
