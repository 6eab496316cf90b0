/*
 * Controller for a single ClassificationOrmEntityRow. Beyond MuitineUiModelController it only adds
 * the two constructors.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationUiModelController : MuitineUiModelController<ClassificationOrmEntityRow>
    {
        public ClassificationUiModelController() : base()
        {
        }

        /// <summary>
        /// Hands the factory and the row straight to the base controller.
        /// </summary>
        public ClassificationUiModelController(Factory factory, ClassificationOrmEntityRow dataSource) : base(factory, dataSource) { }
    }
}
