using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Vd.Bis
{
    /// <summary>
    /// The map of the value declaration's additional sheets: which goods are on which sheet.
    /// </summary>
    public class VdBisMap : BdDocumentGroup
    {
        public VdBisMap()
        {
        }

        public VdBisMap(IDocument parent) : base(parent)
        {
        }
    }
}
