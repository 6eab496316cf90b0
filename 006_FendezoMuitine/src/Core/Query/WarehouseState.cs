namespace Fendezo.Muitine.Core.Query
{
    /// <summary>
    /// State of a warehouse consignment as the lists' STATE column holds it.
    /// </summary>
    public enum WarehouseState
    {
        None
    }
}
