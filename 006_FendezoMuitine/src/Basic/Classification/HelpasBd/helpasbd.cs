/*
 * Declares helpasbd, an OrmEntityRow with no members of its own.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.HelpasBd
{
    public class helpasbd : OrmEntityRow
    {
    }
}
