namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class ImportOperationUiModelListDescriptor
    {
        public bool AlwaysSmallRibbonButtons { get; set; }
    }
}
