/*
 * ORM entity row type that declares no columns beyond those of OrmEntityRow.
 */
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD
{
    public class tir_01 : OrmEntityRow
    {
    }
}
