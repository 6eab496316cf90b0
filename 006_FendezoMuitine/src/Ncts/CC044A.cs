namespace Fendezo.Muitine.Ncts
{
    public class CC044A
    {
    }
}
