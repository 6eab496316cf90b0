namespace Fendezo.Muitine.Customs.Bd
{
    public class QuerySettingSaverData
    {
        public bool ForbidSaveFilters { get; set; }

        public bool MustSaveQuickFilters { get; set; }

        public bool NewProfileMode { get; set; }

        public bool OverwriteProfileMode { get; set; }
    }
}
