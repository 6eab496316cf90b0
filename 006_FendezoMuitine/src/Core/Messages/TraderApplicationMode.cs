/*
 * Enumeration of nine modes, numbered from zero in the order declared.
 */
namespace Fendezo.Muitine.Core.Messages
{
    public enum TraderApplicationMode
    {
        CUSTOMS,
        MessageSending,
        ModuleContext,
        Reconnect,
        Save,
        Saving,
        Send,
        Synchronize,
        UpdateUserData
    }
}
