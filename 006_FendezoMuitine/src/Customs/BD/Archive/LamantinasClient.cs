namespace Fendezo.Muitine.Customs.BD.Archive
{
    public class LamantinasClient
    {
        public bool Send { get; set; }
    }
}
