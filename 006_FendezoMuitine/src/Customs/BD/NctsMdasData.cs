/*
 * Holds the NCTS and MDAS header data of a declaration as one group. It has text, date, number and
 * flag items, references to customs offices, a carrier company and two lists: seals and subsequent
 * entry customs offices. The parameterless constructor forwards a null parent, so the
 * parent-taking one is the only place the items are created. Each item is named after its
 * property.
 */
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.BD.Header;
using System;
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd
{
    public class NctsMdasData : BdDocumentGroup
    {
        public NctsMdasData() : this(null)
        {
        }

        public NctsMdasData(IDocument parent) : base(parent)
        {
            Pmisar = new DocumentItem<bool>(this, nameof(Pmisar));
            // This list holds plain BDHeaderListItem entries, while Seals holds the derived
            // SealInfo type.
            SubsequentEntryCustomsOffices = new DocumentCollection<BDHeaderListItem>(this, nameof(SubsequentEntryCustomsOffices));
            Skolmuit_d = new DocumentItem<DateTime>(this, nameof(Skolmuit_d));
            // Transp_Mb and YPAT_APL are references with no classifier type and no key column.
            Transp_Mb = new DocumentReferenceItem<string>(null, null, this, nameof(Transp_Mb));
            // Carrier is a whole BdCompany group built with this group as its parent, so its own
            // items sit one level below this group.
            Carrier = new BdCompany(this, nameof(Carrier), null, false);
            Security = new DocumentItem<int>(this, nameof(Security));
            YPAT_APL = new DocumentReferenceItem<string>(null, null, this, nameof(YPAT_APL));
            // CustomsOffice, PerPrizIst and SupervisingCustomsOffice all refer to the postaio
            // classifier by kodas. The office codes of D53Group and TransitOffice use postai
            // instead.
            CustomsOffice = new DocumentReferenceItem<string>(typeof(postaio), "kodas", this, nameof(CustomsOffice));
            PerStartD = new DocumentItem<DateTime>(this, nameof(PerStartD));
            PerEndD = new DocumentItem<DateTime>(this, nameof(PerEndD));
            PerLastPar = new DocumentItem<int>(this, nameof(PerLastPar));
            PerPrizIst = new DocumentReferenceItem<string>(typeof(postaio), "kodas", this, nameof(PerPrizIst));
            SupervisingCustomsOffice = new DocumentReferenceItem<string>(typeof(postaio), "kodas", this, nameof(SupervisingCustomsOffice));
            Seals = new DocumentCollection<SealInfo>(this, nameof(Seals));
            GabRegNr = new DocumentItem<string>(this, nameof(GabRegNr));
            Iskr_Vie = new DocumentItem<string>(this, nameof(Iskr_Vie));
            KomRegNr = new DocumentItem<string>(this, nameof(KomRegNr));
            Pakr_Vie = new DocumentItem<string>(this, nameof(Pakr_Vie));
            PerLrn = new DocumentItem<string>(this, nameof(PerLrn));
            PerMrn = new DocumentItem<string>(this, nameof(PerMrn));
            PerPart = new DocumentItem<int>(this, nameof(PerPart));
            Tranz_Sal = new DocumentItem<string>(this, nameof(Tranz_Sal));
        }

        public DocumentItem<string> GabRegNr { get; }

        public DocumentItem<string> Iskr_Vie { get; }

        public DocumentItem<string> KomRegNr { get; }

        public DocumentItem<string> Pakr_Vie { get; }

        public DocumentItem<string> PerLrn { get; }

        public DocumentItem<string> PerMrn { get; }

        public DocumentItem<int> PerPart { get; }

        public DocumentItem<string> Tranz_Sal { get; }

        public DocumentItem<DateTime> Skolmuit_d { get; }

        public DocumentReferenceItem<string> Transp_Mb { get; }

        public BdCompany Carrier { get; }

        public DocumentItem<int> Security { get; }

        public DocumentReferenceItem<string> YPAT_APL { get; }

        public DocumentReferenceItem<string> CustomsOffice { get; }

        public DocumentItem<DateTime> PerStartD { get; }

        public DocumentItem<DateTime> PerEndD { get; }

        public DocumentItem<int> PerLastPar { get; }

        public DocumentReferenceItem<string> PerPrizIst { get; }

        public DocumentReferenceItem<string> SupervisingCustomsOffice { get; }

        public DocumentCollection<SealInfo> Seals { get; }

        public DocumentItem<bool> Pmisar { get; }

        public DocumentCollection<BDHeaderListItem> SubsequentEntryCustomsOffices { get; }
    }
}
