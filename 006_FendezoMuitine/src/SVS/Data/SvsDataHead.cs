namespace Fendezo.Muitine.SVS.Data
{
    public class SvsDataHead
    {
    }
}
