namespace Fendezo.Muitine.Customs.BD.Header
{
    public class MuitDuomenysUiModelListDescriptor
    {
        public bool CanCreateNewRecord { get; set; }

        public bool CanDeleteRows { get; set; }
    }
}
