/*
 * An ORM row type declaring no columns beyond those of OrmEntityRow.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class hxinfo : OrmEntityRow
    {
    }
}
