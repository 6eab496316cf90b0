namespace Fendezo.Muitine.Ncts
{
    public class CC007A
    {
    }
}
