using Fendezo.Framework.Core.Application;
using System;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// Gives the table of a row class: the environment's database's, or one built from the class.
    /// </summary>
    public class DefaultTableFactory
    {
        public Table GetTable(ApplicationEnvironmentCore environment, Type rowType) =>
            environment?.Database?.GetTable(rowType) ?? new Table(rowType);
    }
}
