namespace Fendezo.Muitine.Customs.PPMExchange
{
    public interface IArchInfoHolder
    {
    }
}
