using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    /// <summary>
    /// The authorized consignee, as the register's print templates read it.
    /// </summary>
    public class authtrader : OrmEntityRow
    {
        public int Id { get; set; }
    }
}
