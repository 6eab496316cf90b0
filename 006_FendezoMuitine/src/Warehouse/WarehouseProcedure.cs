namespace Fendezo.Muitine.Warehouse
{
    public enum WarehouseProcedure
    {
        CustomsStorage,
        Deposited,
        FreeCirculation,
        MemoryDrawer,
        Procedure40,
        Procedure42,
        Released,
        TemporaryStorage,
        /// <summary>
        /// Every procedure (stored as 8 by the restriction lists).
        /// </summary>
        All = 8
    }
}
