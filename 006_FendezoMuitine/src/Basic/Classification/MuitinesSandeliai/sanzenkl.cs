/*
 * Declares sanzenkl, an OrmEntityRow with no members of its own.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.MuitinesSandeliai
{
    public class sanzenkl : OrmEntityRow
    {
    }
}
