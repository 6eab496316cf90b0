namespace Fendezo.Muitine.Customs.BD.Header
{
    public class IsvezimoDokumentaiUiModelListDescriptor
    {
        public bool CanCreateNewRecord { get; set; }

        public bool CanDeleteRows { get; set; }
    }
}
