namespace Fendezo.Muitine.Customs.BD
{
    public class SvsDetailDataEventArgs
    {
        public bool Cancel { get; set; }
    }
}
