using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.BD
{
    public class BdDocumentGroup : DocumentGroup
    {
        public BdDocumentGroup()
        {
        }

        public BdDocumentGroup(IDocument parent) : base(parent)
        {
        }

        public BdDocumentGroup(IDocument parent, string name) : base(parent, name)
        {
        }

        public override BDDocument Bd => Document as BDDocument;

        public BDHeader Header => Bd?.Header;

        /// <summary>
        /// Properties that point up to the group's owners (Bd, Header, the good of a row) are not
        /// parts of the group.
        /// </summary>
        public override IEnumerable<IDocument> GetChildren()
        {
            var owners = new HashSet<IDocument> { Bd, Header };
            for (var node = Parent; node != null; node = node.Parent)
                owners.Add(node);
            return base.GetChildren().Where(child => !owners.Contains(child));
        }
    }
}
