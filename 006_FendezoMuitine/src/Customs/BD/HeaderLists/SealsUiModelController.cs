namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class SealsUiModelController
    {
        public bool IsEditMode { get; set; }
    }
}
