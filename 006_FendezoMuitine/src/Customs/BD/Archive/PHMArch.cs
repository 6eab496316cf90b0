/*
 * Declares an ORM row type that adds no members to OrmEntityRow.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    public class PHMArch : OrmEntityRow
    {
    }
}
