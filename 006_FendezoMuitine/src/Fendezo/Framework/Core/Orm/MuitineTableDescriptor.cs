using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Orm;
using System;

namespace Fendezo.Framework.Core.Orm
{
    /// <summary>
    /// Where the table of a row class lives: the kind of database and its connection data.
    /// </summary>
    public class MuitineTableDescriptor
    {
        public MuitineTableDescriptor(Type rowType, DatabaseType databaseType, ConnectionData connectionData)
        {
            RowType = rowType;
            DatabaseType = databaseType;
            ConnectionData = connectionData;
        }

        public Type RowType { get; }

        public DatabaseType DatabaseType { get; }

        public ConnectionData ConnectionData { get; }

        /// <summary>
        /// Every table of the program lives in the environment's own database (the one its
        /// connection data open), so its descriptor is that database's.
        /// </summary>
        public static MuitineTableDescriptor Get(ApplicationEnvironmentCore environment, Type rowType)
        {
            var connectionData = environment?.ConnectionData;
            if (connectionData == null)
                throw new InvalidOperationException("The environment has no connection data.");
            return new MuitineTableDescriptor(rowType, DatabaseType.Mysql, connectionData);
        }
    }
}
