/*
 * Declares an archive entity row type that adds nothing to its OrmEntityRow base.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Archive
{
    public class DtarInfo : OrmEntityRow
    {
    }
}
