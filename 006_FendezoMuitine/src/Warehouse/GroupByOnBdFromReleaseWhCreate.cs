namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// How the goods of a warehouse release are grouped when a declaration is made from it
    /// (WarehouseModule.GroupByWhenCreatingBdFromReleaseWh).
    /// </summary>
    public enum GroupByOnBdFromReleaseWhCreate
    {
        None
    }
}
