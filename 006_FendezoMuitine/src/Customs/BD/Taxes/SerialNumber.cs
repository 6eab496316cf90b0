/*
 * A temporary list row that exposes its text as NumberText. NumberText reads the PrPav1 declared
 * in this class, which both constructors create after the base constructor has built its own
 * PrPav1.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class SerialNumber : BDTemporaryListItem
    {
        public SerialNumber()
        {
            PrPav1 = new DocumentItem<string>(this, nameof(PrPav1));
        }

        public SerialNumber(IDocument parent) : base(parent)
        {
            PrPav1 = new DocumentItem<string>(this, nameof(PrPav1));
        }

        public DocumentItem<string> PrPav1 { get; }

        /// <summary>
        /// The serial number as the list shows it.
        /// </summary>
        public string NumberText => PrPav1.Value;
    }
}
