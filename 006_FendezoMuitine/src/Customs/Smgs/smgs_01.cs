/*
 * Declares an ORM entity row type that adds nothing to OrmEntityRow.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class smgs_01 : OrmEntityRow
    {
    }
}
