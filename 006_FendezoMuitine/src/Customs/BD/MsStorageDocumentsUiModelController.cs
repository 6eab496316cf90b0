namespace Fendezo.Muitine.Customs.BD
{
    public class MsStorageDocumentsUiModelController
    {
        public bool IsEditMode { get; set; }
    }
}
