using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd
{
    public class NctsMdasData : DocumentGroup
    {
        public NctsMdasData()
        {
            GabRegNr = new DocumentItem<string>(this, nameof(GabRegNr));
            Iskr_Vie = new DocumentItem<string>(this, nameof(Iskr_Vie));
            KomRegNr = new DocumentItem<string>(this, nameof(KomRegNr));
            Pakr_Vie = new DocumentItem<string>(this, nameof(Pakr_Vie));
            PerLrn = new DocumentItem<string>(this, nameof(PerLrn));
            PerMrn = new DocumentItem<string>(this, nameof(PerMrn));
            PerPart = new DocumentItem<int>(this, nameof(PerPart));
            Tranz_Sal = new DocumentItem<string>(this, nameof(Tranz_Sal));
        }

        public NctsMdasData(IDocument parent) : base(parent)
        {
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
    }
}
