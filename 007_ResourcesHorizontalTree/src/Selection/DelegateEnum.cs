/*
 * Declares parameterless callback types for a selector being canceled or selected.
 */
using System.Windows.Forms;

namespace Resources.HorizontalTree.Selection
{
    class DelegateEnum
    {
        #region Selector

        internal delegate void DelegateSelectorCanceled();
        internal delegate void DelegateSelectorSelected();

        #endregion
    }
}
