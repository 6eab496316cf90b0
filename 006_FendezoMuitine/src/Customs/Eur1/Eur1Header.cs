/*
 * Builds an EUR1 header: twenty-five scalar items followed by six child groups, every one created
 * with this header as parent and exposed through a get-only property. Items come first and groups
 * last, and all are assigned after base(parent) returns. E01 and E03 are CompanyData subclasses;
 * the other groups are plain DocumentGroup.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class Eur1Header : DocumentGroup
    {
        public Eur1Header() : this(null)
        {
        }

        public Eur1Header(IDocument parent) : base(parent)
        {
            E02S = new DocumentItem<string>(this, nameof(E02S));
            E04S = new DocumentItem<string>(this, nameof(E04S));
            E05S = new DocumentItem<string>(this, nameof(E05S));
            // Eur1_id is the only int item here, while Eur1_nr beside it is a string.
            Eur1_id = new DocumentItem<int>(this, nameof(Eur1_id));
            Eur1_nr = new DocumentItem<string>(this, nameof(Eur1_nr));
            Isdreik1 = new DocumentItem<string>(this, nameof(Isdreik1));
            Isdreik2 = new DocumentItem<string>(this, nameof(Isdreik2));
            // Pdata is the header's one nullable date; apart from Eur1_id, every other item here
            // is a string.
            Pdata = new DocumentItem<DateTime?>(this, nameof(Pdata));
            // Pdokum1 to Pdokum8 are eight separate items rather than a list, so a ninth needs a
            // new property and a new line here.
            Pdokum1 = new DocumentItem<string>(this, nameof(Pdokum1));
            Pdokum2 = new DocumentItem<string>(this, nameof(Pdokum2));
            Pdokum3 = new DocumentItem<string>(this, nameof(Pdokum3));
            Pdokum4 = new DocumentItem<string>(this, nameof(Pdokum4));
            Pdokum5 = new DocumentItem<string>(this, nameof(Pdokum5));
            Pdokum6 = new DocumentItem<string>(this, nameof(Pdokum6));
            Pdokum7 = new DocumentItem<string>(this, nameof(Pdokum7));
            Pdokum8 = new DocumentItem<string>(this, nameof(Pdokum8));
            Pparas = new DocumentItem<string>(this, nameof(Pparas));
            // Psalyg1 to Psalyg7 follow the same pattern with seven items.
            Psalyg1 = new DocumentItem<string>(this, nameof(Psalyg1));
            Psalyg2 = new DocumentItem<string>(this, nameof(Psalyg2));
            Psalyg3 = new DocumentItem<string>(this, nameof(Psalyg3));
            Psalyg4 = new DocumentItem<string>(this, nameof(Psalyg4));
            Psalyg5 = new DocumentItem<string>(this, nameof(Psalyg5));
            Psalyg6 = new DocumentItem<string>(this, nameof(Psalyg6));
            Psalyg7 = new DocumentItem<string>(this, nameof(Psalyg7));
            Pvieta = new DocumentItem<string>(this, nameof(Pvieta));
            // Child groups are created after all items, in the order E01, E03, E06, E07, E11, E12;
            // E02, E04 and E05 appear only as the string items E02S, E04S and E05S.
            E01 = new E01Group(this);
            E03 = new E03Group(this);
            E06 = new E06Group(this);
            E07 = new E07Group(this);
            E11 = new E11Group(this);
            E12 = new E12Group(this);
        }

        public DocumentItem<string> E02S { get; }

        public DocumentItem<string> E04S { get; }

        public DocumentItem<string> E05S { get; }

        public DocumentItem<int> Eur1_id { get; }

        public DocumentItem<string> Eur1_nr { get; }

        public DocumentItem<string> Isdreik1 { get; }

        public DocumentItem<string> Isdreik2 { get; }

        public DocumentItem<DateTime?> Pdata { get; }

        public DocumentItem<string> Pdokum1 { get; }

        public DocumentItem<string> Pdokum2 { get; }

        public DocumentItem<string> Pdokum3 { get; }

        public DocumentItem<string> Pdokum4 { get; }

        public DocumentItem<string> Pdokum5 { get; }

        public DocumentItem<string> Pdokum6 { get; }

        public DocumentItem<string> Pdokum7 { get; }

        public DocumentItem<string> Pdokum8 { get; }

        public DocumentItem<string> Pparas { get; }

        public DocumentItem<string> Psalyg1 { get; }

        public DocumentItem<string> Psalyg2 { get; }

        public DocumentItem<string> Psalyg3 { get; }

        public DocumentItem<string> Psalyg4 { get; }

        public DocumentItem<string> Psalyg5 { get; }

        public DocumentItem<string> Psalyg6 { get; }

        public DocumentItem<string> Psalyg7 { get; }

        public DocumentItem<string> Pvieta { get; }

        public E01Group E01 { get; }

        public E03Group E03 { get; }

        public E06Group E06 { get; }

        public E07Group E07 { get; }

        public E11Group E11 { get; }

        public E12Group E12 { get; }
    }
}
