using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// A company box of a declaration.
    /// </summary>
    public class BdCompany : CompanyData
    {
        private BDDocument document;

        public BdCompany()
        {
        }

        public BdCompany(IDocument parent) : base(parent)
        {
        }

        public BdCompany(IDocument document, string name, string listTitle, bool isReadOnly) : base(document, string.IsNullOrEmpty(name) ? null : name)
        {
            ListTitle = listTitle;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// The declaration; set for a company that stands outside the declaration's parts.
        /// </summary>
        public new BDDocument Document
        {
            get { return document ?? base.Document as BDDocument; }
            set { document = value; }
        }

        public override BDDocument Bd => Document;
    }
}
