namespace Fendezo.Muitine.Customs.BD
{
    public class SvsHeadersDataEventArgs
    {
        public bool Cancel { get; set; }
    }
}
