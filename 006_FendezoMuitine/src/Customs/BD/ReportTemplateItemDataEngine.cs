using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// The engine of a document template row: templates are files, not table rows, so the row
    /// is the one the engine was made with.
    /// </summary>
    public class ReportTemplateItemDataEngine : IDataEngine
    {
        private readonly OrmEntityRowCore item;

        public ReportTemplateItemDataEngine(ApplicationEnvironmentCore environment, OrmEntityRowCore item)
        {
            Environment = environment;
            this.item = item;
        }

        public ApplicationEnvironmentCore Environment { get; }

        public OrmEntityRowCore GetItemByIdentity(object identity, DocumentEngineMode mode, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            return item;
        }

        public OrmEntityRowCore GetRecord(Expression filter, DocumentEngineMode mode, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            return item;
        }
    }
}
