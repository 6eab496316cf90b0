namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// A list of a document whose new rows take the list's info type, box number and goods
    /// item number.
    /// </summary>
    public interface IDocumentListMember
    {
        string ListInfoType { get; }

        string ListInfoLangel { get; }

        int ListInfoItemId { get; }
    }
}
