namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class VehicleImportEngine
    {
        public bool IsError { get; set; }
    }
}
