using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Messages
{
    public class EmvLoginData : OrmEntityRow
    {
    }
}
