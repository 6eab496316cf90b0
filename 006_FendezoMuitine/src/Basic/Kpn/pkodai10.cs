/*
 * Declares no members of its own; all of its behaviour comes from KpnBase.
 */
namespace Fendezo.Muitine.Basic.Kpn
{
    public class pkodai10 : KpnBase
    {
    }
}
