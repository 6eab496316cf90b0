namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class ContainerImportEngine
    {
        public bool IsError { get; set; }
    }
}
