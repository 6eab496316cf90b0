namespace Fendezo.Muitine.Customs
{
    public class GoodBase
    {
    }
}
