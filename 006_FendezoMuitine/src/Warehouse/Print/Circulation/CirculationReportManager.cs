namespace Fendezo.Muitine.Warehouse.Print.Circulation
{
    public class CirculationReportManager
    {
    }
}
