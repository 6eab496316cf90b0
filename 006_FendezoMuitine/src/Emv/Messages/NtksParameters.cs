using Fendezo.Muitine.Core.Messages;

namespace Fendezo.Muitine.Emv.Messages
{
    /// <summary>
    /// Settings of the NTKS connection.
    /// </summary>
    public class NtksParameters : TraderParameters
    {
    }
}
