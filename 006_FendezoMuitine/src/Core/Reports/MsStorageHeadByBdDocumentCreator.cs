namespace Fendezo.Muitine.Core.Reports
{
    public class MsStorageHeadByBdDocumentCreator
    {
        public bool ThrowsException { get; set; }
    }
}
