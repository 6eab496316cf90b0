namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class ProducedDocumentImportEngine
    {
        public bool IsError { get; set; }
    }
}
