/*
 * Ties ClassificationUiModelController to the generic UiModelDescriptor and only passes the
 * controller to the base.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using System.Windows;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationUiModelDescriptor : UiModelDescriptor<ClassificationUiModelController>
    {
        public ClassificationUiModelDescriptor(ClassificationUiModelController controller) : base(controller) { }
    }
}
