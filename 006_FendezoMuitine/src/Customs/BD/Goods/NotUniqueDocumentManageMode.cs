namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// What ManageNotUniqueDocuments does with documents entered more than once: Replace keeps
    /// them and numbers the list anew, NotReplace removes the repeats.
    /// </summary>
    public enum NotUniqueDocumentManageMode
    {
        Replace,
        NotReplace
    }
}
