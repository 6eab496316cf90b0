/*
 * ORM entity row class with no members of its own.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Query
{
    public class bd_01 : OrmEntityRow
    {
    }
}
