namespace Fendezo.Muitine.Customs.Vd.Bis
{
    public class VdBisMap
    {
    }
}
