namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class ListEditForm
    {
        public bool HideCommandsPannel { get; set; }
    }
}
