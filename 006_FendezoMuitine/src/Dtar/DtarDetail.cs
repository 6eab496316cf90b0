using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Dtar
{
    public class DtarDetail : DtarTable
    {
        public bool IsInteractiveMode { get; set; }
    }
}
