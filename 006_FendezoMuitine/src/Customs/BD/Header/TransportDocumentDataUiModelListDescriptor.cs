namespace Fendezo.Muitine.Customs.BD.Header
{
    public class TransportDocumentDataUiModelListDescriptor
    {
        public bool CanCreateNewRecord { get; set; }

        public bool CanDeleteRows { get; set; }
    }
}
