namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// A document part that holds lists and decides which of their rows may be opened for
    /// editing.
    /// </summary>
    public interface IDocumentGroupListHolder
    {
        bool CanActivateListItem(object item);
    }
}
