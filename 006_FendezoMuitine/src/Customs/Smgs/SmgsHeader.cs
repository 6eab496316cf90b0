/*
 * Builds the header of an SMGS note as a tree of document items and sub-groups rooted at this
 * group. The constructor creates every string, decimal and int item and every sub-group exactly
 * once, each with this header as parent. Get-only properties keep that set fixed for the header's
 * life. Item names come from nameof, so each name string equals its property name. The archive row
 * smgsarc1 has a column named after each plain item except Smgs_id, and spreads the CompanyData
 * groups and the other sub-groups over further columns.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsHeader : DocumentGroup
    {
        public SmgsHeader() : this(null)
        {
        }

        public SmgsHeader(IDocument parent) : base(parent)
        {
            // Each item receives this header as parent and its own property name as the second
            // argument. Renaming a property through tooling changes that string too, so it would
            // then no longer match the archive column of the old name.
            S01Nr = new DocumentItem<string>(this, nameof(S01Nr));
            // S01P and S05P are the only CompanyData groups here. In smgsarc1 their items appear
            // as S01P_ and S05P_ columns, such as S01P_City and S05P_City.
            S01P = new CompanyData(this);
            S02Nr = new DocumentItem<string>(this, nameof(S02Nr));
            S05Nr = new DocumentItem<string>(this, nameof(S05Nr));
            S05P = new CompanyData(this);
            S08Nr1 = new DocumentItem<string>(this, nameof(S08Nr1));
            S08Nr2 = new DocumentItem<string>(this, nameof(S08Nr2));
            S16P = new DocumentItem<string>(this, nameof(S16P));
            S17P1 = new DocumentItem<string>(this, nameof(S17P1));
            S17P2 = new DocumentItem<string>(this, nameof(S17P2));
            S18R = new DocumentItem<string>(this, nameof(S18R));
            S19S = new DocumentItem<string>(this, nameof(S19S));
            S21R1 = new DocumentItem<string>(this, nameof(S21R1));
            S21R2 = new DocumentItem<string>(this, nameof(S21R2));
            S21R3 = new DocumentItem<string>(this, nameof(S21R3));
            S22P1 = new DocumentItem<string>(this, nameof(S22P1));
            S22P2 = new DocumentItem<string>(this, nameof(S22P2));
            S24V = new DocumentItem<string>(this, nameof(S24V));
            S25Nr1 = new DocumentItem<string>(this, nameof(S25Nr1));
            S25Nr2 = new DocumentItem<string>(this, nameof(S25Nr2));
            S25Nr3 = new DocumentItem<string>(this, nameof(S25Nr3));
            S50Nr = new DocumentItem<string>(this, nameof(S50Nr));
            S53NR = new DocumentItem<string>(this, nameof(S53NR));
            S54IKI = new DocumentItem<string>(this, nameof(S54IKI));
            S54NUO = new DocumentItem<string>(this, nameof(S54NUO));
            S641 = new DocumentItem<string>(this, nameof(S641));
            S642 = new DocumentItem<string>(this, nameof(S642));
            S651 = new DocumentItem<string>(this, nameof(S651));
            S652 = new DocumentItem<string>(this, nameof(S652));
            S66 = new DocumentItem<string>(this, nameof(S66));
            S67 = new DocumentItem<string>(this, nameof(S67));
            // S78 and S82 are the header's only decimal items. Every other plain item except
            // Smgs_id holds a string, and the matching archive columns are decimals too.
            S78 = new DocumentItem<decimal>(this, nameof(S78));
            S82 = new DocumentItem<decimal>(this, nameof(S82));
            S871 = new DocumentItem<string>(this, nameof(S871));
            // Smgs_id is the only int item. The archive's identity key SMGS_ID has the same type
            // and differs from it only in letter case.
            Smgs_id = new DocumentItem<int>(this, nameof(Smgs_id));
            // Sub-groups are built after all plain items, in this order. While one group's
            // constructor runs, the header properties assigned after it are still null, so a group
            // must not reach back into a later sibling during construction.
            S03S = new S03SGroup(this);
            S04P = new S04PGroup(this);
            S06Z = new S06ZGroup(this);
            S07S = new S07SGroup(this);
            S08G = new S08GGroup(this);
            S14VZ = new S14VZGroup(this);
            S15SZ = new S15SZGroup(this);
            S20M = new S20MGroup(this);
            S23D = new S23DGroup(this);
            S26Z = new S26ZGroup(this);
            S27V = new S27VGroup(this);
            S28K = new S28KGroup(this);
            S29A = new S29AGroup(this);
            S30S = new S30SGroup(this);
            S31S = new S31SGroup(this);
            // In the archive, S340's boxes are stored as twelve group_item columns, S340_S33
            // through S340_S44.
            S340 = new S340Group(this);
            S45S = new S45SGroup(this);
            S45Z = new S45ZGroup(this);
            S48B = new S48BGroup(this);
            S50P = new S50PGroup(this);
            S53S = new S53SGroup(this);
            // S54PM11, S54PM12 and S54PM21 each map to an archive column of the group's own name
            // plus group_item columns such as S54PM11_S54PM21.
            S54PM11 = new S54PM11Group(this);
            S54PM12 = new S54PM12Group(this);
            S54PM21 = new S54PM21Group(this);
            S6054 = new S6054Group(this);
            S60P = new S60PGroup(this);
            S6154 = new S6154Group(this);
            S61K = new S61KGroup(this);
            S6254 = new S6254Group(this);
            S62I = new S62IGroup(this);
            S6354 = new S6354Group(this);
            S63S = new S63SGroup(this);
            S70 = new S70Group(this);
            // S74 is the group whose archive columns, S741 to S745, are decimals rather than
            // strings.
            S74 = new S74Group(this);
            S91Z = new S91ZGroup(this);
        }

        /// <summary>
        /// Every property here is get-only and assigned only in the constructor. Callers therefore
        /// change values through the items and never swap an item out.
        /// </summary>
        public DocumentItem<string> S01Nr { get; }

        public CompanyData S01P { get; }

        public DocumentItem<string> S02Nr { get; }

        public DocumentItem<string> S05Nr { get; }

        public CompanyData S05P { get; }

        public DocumentItem<string> S08Nr1 { get; }

        public DocumentItem<string> S08Nr2 { get; }

        public DocumentItem<string> S16P { get; }

        public DocumentItem<string> S17P1 { get; }

        public DocumentItem<string> S17P2 { get; }

        public DocumentItem<string> S18R { get; }

        public DocumentItem<string> S19S { get; }

        public DocumentItem<string> S21R1 { get; }

        public DocumentItem<string> S21R2 { get; }

        public DocumentItem<string> S21R3 { get; }

        public DocumentItem<string> S22P1 { get; }

        public DocumentItem<string> S22P2 { get; }

        public DocumentItem<string> S24V { get; }

        public DocumentItem<string> S25Nr1 { get; }

        public DocumentItem<string> S25Nr2 { get; }

        public DocumentItem<string> S25Nr3 { get; }

        public DocumentItem<string> S50Nr { get; }

        public DocumentItem<string> S53NR { get; }

        public DocumentItem<string> S54IKI { get; }

        public DocumentItem<string> S54NUO { get; }

        public DocumentItem<string> S641 { get; }

        public DocumentItem<string> S642 { get; }

        public DocumentItem<string> S651 { get; }

        public DocumentItem<string> S652 { get; }

        public DocumentItem<string> S66 { get; }

        public DocumentItem<string> S67 { get; }

        public DocumentItem<decimal> S78 { get; }

        public DocumentItem<decimal> S82 { get; }

        public DocumentItem<string> S871 { get; }

        public DocumentItem<int> Smgs_id { get; }

        public S03SGroup S03S { get; }

        public S04PGroup S04P { get; }

        public S06ZGroup S06Z { get; }

        public S07SGroup S07S { get; }

        public S08GGroup S08G { get; }

        public S14VZGroup S14VZ { get; }

        public S15SZGroup S15SZ { get; }

        public S20MGroup S20M { get; }

        public S23DGroup S23D { get; }

        public S26ZGroup S26Z { get; }

        public S27VGroup S27V { get; }

        public S28KGroup S28K { get; }

        public S29AGroup S29A { get; }

        public S30SGroup S30S { get; }

        public S31SGroup S31S { get; }

        public S340Group S340 { get; }

        public S45SGroup S45S { get; }

        public S45ZGroup S45Z { get; }

        public S48BGroup S48B { get; }

        public S50PGroup S50P { get; }

        public S53SGroup S53S { get; }

        public S54PM11Group S54PM11 { get; }

        public S54PM12Group S54PM12 { get; }

        public S54PM21Group S54PM21 { get; }

        public S6054Group S6054 { get; }

        public S60PGroup S60P { get; }

        public S6154Group S6154 { get; }

        public S61KGroup S61K { get; }

        public S6254Group S6254 { get; }

        public S62IGroup S62I { get; }

        public S6354Group S6354 { get; }

        public S63SGroup S63S { get; }

        public S70Group S70 { get; }

        public S74Group S74 { get; }

        public S91ZGroup S91Z { get; }
    }
}
