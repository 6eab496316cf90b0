namespace Fendezo.Muitine.ExternalOrder
{
    public enum ExternalOrderApiMode
    {
        CCaa,
        Cloud,
        Edeclare,
        Rest,
        Soap,
        TimberstarApi
    }
}
