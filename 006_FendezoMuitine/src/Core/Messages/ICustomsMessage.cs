using Fendezo.Muitine.Customs.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// A message sent to or received from a customs system.
    /// </summary>
    public interface ICustomsMessage
    {
        CustomsMessageInfo Info { get; }
    }
}
