namespace Fendezo.Muitine.Customs.EUR1
{
    public class Eur1Good
    {
    }
}
