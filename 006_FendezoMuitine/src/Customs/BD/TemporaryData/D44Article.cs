using System.Collections.Generic;
using Fendezo.Framework.Core.Documents;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    /// <summary>
    /// A legal article that box 44 can cite for a declaration type: the items it marks and the
    /// rows of its description.
    /// </summary>
    public class D44Article
    {
        public int Id { get; set; }

        public string BdType { get; set; }

        public string Article { get; set; }

        public List<IDocumentItem> PIitems { get; } = new List<IDocumentItem>();

        public List<string> DescriptionRows { get; } = new List<string>();
    }
}
