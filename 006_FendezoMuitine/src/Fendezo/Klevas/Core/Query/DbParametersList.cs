/*
 * A list of DbParameter under a type name of its own.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Fendezo.Klevas.Core.Query
{
    public class DbParametersList : List<DbParameter>
    {
    }
}
