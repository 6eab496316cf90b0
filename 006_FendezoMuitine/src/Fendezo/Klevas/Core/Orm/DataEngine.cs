/*
 * Gives IDataEngine callers rows of one fixed row type T by passing the environment, and either an
 * identity or a filter, to OrmEntityRowCore's static factories. The environment is set once in the
 * constructor, and both methods are virtual, so a subclass can change how rows are found.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Orm
{
    public class DataEngine<T> : IDataEngine where T : OrmEntityRowCore, new()
    {
        public DataEngine(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
        }

        public ApplicationEnvironmentCore Environment { get; }

        public virtual OrmEntityRowCore GetItemByIdentity(object identity, DocumentEngineMode mode, AdditionalValuesSetDelegate setAdditionalValuesFunction) =>
            OrmEntityRowCore.CreateRecordByIdentity<T>(Environment, identity, mode, null, setAdditionalValuesFunction);

        public virtual OrmEntityRowCore GetRecord(Expression filter, DocumentEngineMode mode, AdditionalValuesSetDelegate setAdditionalValuesFunction) =>
            OrmEntityRowCore.CreateRecord<T>(Environment, filter, mode, setAdditionalValuesFunction);
    }
}
