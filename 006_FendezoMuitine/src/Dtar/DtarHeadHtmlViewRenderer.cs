namespace Fendezo.Muitine.Dtar
{
    public class DtarHeadHtmlViewRenderer
    {
    }
}
