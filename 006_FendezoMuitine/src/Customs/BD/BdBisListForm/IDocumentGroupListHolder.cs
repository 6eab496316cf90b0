namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public interface IDocumentGroupListHolder
    {
    }
}
