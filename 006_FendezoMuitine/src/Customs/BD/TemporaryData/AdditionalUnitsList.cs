using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    /// <summary>
    /// The supplementary units of a goods item. Two of its rows may be the item's main units:
    /// the unit of box 41 and the unit of box 31.3.
    /// </summary>
    public class AdditionalUnitsList : DocumentCollection<SupplementaryUnit>, IDocumentListMember
    {
        public AdditionalUnitsList()
        {
        }

        public AdditionalUnitsList(IDocument parent, string name) : base(parent, name)
        {
        }

        /// <summary>
        /// A list of the good; withMainUnits false makes a list that is to hold only the other
        /// units.
        /// </summary>
        public AdditionalUnitsList(IDocument good, bool withMainUnits) : base(good, null)
        {
            WithMainUnits = withMainUnits;
        }

        public bool WithMainUnits { get; } = true;

        /// <summary>
        /// The row of the unit of box 41.
        /// </summary>
        public SupplementaryUnit D41AdditionalUnit { get; set; }

        /// <summary>
        /// The row of the unit of box 31.3.
        /// </summary>
        public SupplementaryUnit D313AdditionalUnit { get; set; }

        /// <summary>
        /// The kind of the unit rows, as the first commit's units lists are made ("VNT").
        /// </summary>
        public string ListInfoType => "VNT";

        public string ListInfoLangel => null;

        /// <summary>
        /// The number (D321) of the goods item the list belongs to.
        /// </summary>
        public int ListInfoItemId => (Parent as BdGoodGroup)?.Good?.D321.Value ?? 0;
    }
}
