using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// Starts a titled group on a parameters page. Level 1 is a main group, higher levels are
    /// groups within it.
    /// </summary>
    public class ParameterPageSeparator : UiModelGroupSeparator
    {
        public ParameterPageSeparator() : this(null)
        {
        }

        public ParameterPageSeparator(string caption, int level = 1) : base(caption)
        {
            Level = level;
        }

        public int Level { get; private set; }
    }
}
