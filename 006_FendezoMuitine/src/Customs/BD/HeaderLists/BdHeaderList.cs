/*
 * Makes a collection of BDHeaderListItem entries an IDocumentListMember, with a type and a label
 * that the owner sets.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class BdHeaderList<T> : DocumentCollection<T>, IDocumentListMember where T : BDHeaderListItem, new()
    {
        public BdHeaderList()
        {
        }

        public BdHeaderList(IDocument parent, string name) : base(parent, name)
        {
        }

        /// <summary>
        /// Bd is null when the parent is not a DocumentGroup, or when its document is not a
        /// BDDocument.
        /// </summary>
        public BDDocument Bd => (Parent as DocumentGroup)?.Document as BDDocument;

        public string ListInfoType { get; set; }

        public string ListInfoLangel { get; set; }

        /// <summary>
        /// A list of the header belongs to no goods item.
        /// </summary>
        public int ListInfoItemId => 0;
    }
}
