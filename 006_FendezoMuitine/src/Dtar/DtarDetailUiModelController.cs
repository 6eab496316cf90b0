namespace Fendezo.Muitine.Dtar
{
    public class DtarDetailUiModelController
    {
        public bool IsEditMode { get; set; }
    }
}
