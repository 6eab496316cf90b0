namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class DeSablonEditor
    {
    }
}
