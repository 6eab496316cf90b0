using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class IdentityCrossingBorderListItem : BDHeaderListItem
    {
        public IdentityCrossingBorderListItem()
        {
            Numeris = new DocumentItem<string>(this, nameof(Numeris));
        }

        public IdentityCrossingBorderListItem(IDocument parent) : base(parent)
        {
            Numeris = new DocumentItem<string>(this, nameof(Numeris));
        }

        /// <summary>
        /// The vehicle's number, stored with the declaration.
        /// </summary>
        public DocumentItem<string> Numeris { get; }

        /// <summary>
        /// The vehicle's number as the list's column reads and writes it (an item named Name would
        /// hide DocumentGroup.Name with another type, so a list can't read it by name).
        /// </summary>
        public new string Name
        {
            get { return Numeris.Value; }
            set { Numeris.Value = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
