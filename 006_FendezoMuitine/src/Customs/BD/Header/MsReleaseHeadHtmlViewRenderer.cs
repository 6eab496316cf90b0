namespace Fendezo.Muitine.Customs.BD.Header
{
    public class MsReleaseHeadHtmlViewRenderer
    {
    }
}
