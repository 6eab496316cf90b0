/*
 * The ways an external order API can be reached; names only, no logic.
 */
namespace Fendezo.Muitine.ExternalOrder
{
    public enum ExternalOrderApiMode
    {
        Rest,
        Soap,
        CCaa,
        Cloud,
        Edeclare,
        TimberstarApi
    }
}
