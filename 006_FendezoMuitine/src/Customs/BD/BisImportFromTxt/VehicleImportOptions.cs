namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class VehicleImportOptions
    {
        public string ListName { get; set; }
    }
}
