namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// Where a DTAR shipment stands in its checks.
    /// </summary>
    public enum DtarStatus
    {
        None,
        ValidationSuccess
    }
}
