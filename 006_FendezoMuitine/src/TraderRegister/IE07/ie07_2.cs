using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    /// <summary>
    /// A goods item of an arrival (IE07).
    /// </summary>
    public class ie07_2 : OrmEntityRow
    {
        public int Id { get; set; }

        /// <summary>
        /// Id of the arrival (ie07_1) the item belongs to.
        /// </summary>
        public int HeadId { get; set; }
    }
}
