namespace Fendezo.Muitine.Customs.ATR.Print
{
    public class AtrGood
    {
    }
}
