/*
 * Holds a header group with a customs office reference, the customs BD number, five more text
 * items, a check date and an L0DDA item. The parameterless constructor forwards a null parent to
 * the parent-taking one. That constructor is the only place the items are created, each named
 * after its property.
 */
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class L0Group : BdDocumentGroup
    {
        public L0Group() : this(null)
        {
        }

        public L0Group(IDocument parent) : base(parent)
        {
            // L0AM refers to the postaio classifier by kodas, while the office codes of D53Group
            // and TransitOffice use postai.
            L0AM = new DocumentReferenceItem<string>(typeof(postaio), "kodas", this, nameof(L0AM));
            CustomsBDNumber = new DocumentItem<string>(this, nameof(CustomsBDNumber));
            L0AN = new DocumentItem<string>(this, nameof(L0AN));
            L0DAT = new DocumentItem<string>(this, nameof(L0DAT));
            L0DPA = new DocumentItem<string>(this, nameof(L0DPA));
            L0DPS = new DocumentItem<string>(this, nameof(L0DPS));
            L0DRE = new DocumentItem<string>(this, nameof(L0DRE));
            // CustomsCheckDateString treats DateTime.MinValue in L0AD as not set and gives an
            // empty string for it. Any other value comes out as four-digit year, month and day
            // joined by dashes, whatever the current culture.
            L0AD = new DocumentItem<DateTime>(this, nameof(L0AD));
            L0DDA = new L0DDA(this, nameof(L0DDA));
        }

        public DocumentItem<string> CustomsBDNumber { get; }

        public DocumentItem<string> L0AN { get; }

        public DocumentItem<string> L0DAT { get; }

        public DocumentItem<string> L0DPA { get; }

        public DocumentItem<string> L0DPS { get; }

        public DocumentItem<string> L0DRE { get; }

        public DocumentItem<DateTime> L0AD { get; }

        public L0DDA L0DDA { get; }

        public DocumentReferenceItem<string> L0AM { get; }

        /// <summary>
        /// The customs check date (L0AD) as text; empty while it is not set.
        /// </summary>
        public string CustomsCheckDateString => L0AD.Value == DateTime.MinValue ? string.Empty : L0AD.Value.ToString("yyyy-MM-dd");
    }
}
