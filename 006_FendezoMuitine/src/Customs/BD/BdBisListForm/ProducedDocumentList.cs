namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class ProducedDocumentList
    {
    }
}
