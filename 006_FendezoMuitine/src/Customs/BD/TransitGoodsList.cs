namespace Fendezo.Muitine.Customs.Bd
{
    public class TransitGoodsList
    {
    }
}
