namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class IMDASProducedDocumentsUiModelController
    {
        public bool IsEditMode { get; set; }
    }
}
