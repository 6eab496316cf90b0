namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class ListEditUiModelController
    {
        public bool IsEditMode { get; set; }
    }
}
