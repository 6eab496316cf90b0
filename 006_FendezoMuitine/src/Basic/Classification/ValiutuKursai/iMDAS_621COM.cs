/*
 * Declares iMDAS_621COM, an OrmEntityRow with no members of its own.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.ValiutuKursai
{
    public class iMDAS_621COM : OrmEntityRow
    {
    }
}
