namespace Fendezo.Muitine.SVS.Data
{
    public class SvsDataDetail
    {
    }
}
