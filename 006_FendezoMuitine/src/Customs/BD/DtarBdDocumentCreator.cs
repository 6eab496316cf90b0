namespace Fendezo.Muitine.Customs.BD
{
    public class DtarBdDocumentCreator
    {
        public bool IsCompleted { get; set; }

        public bool ThrowsException { get; set; }
    }
}
