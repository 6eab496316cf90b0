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

        /// <summary>
        /// A separator with lines on the given sides.
        /// </summary>
        public ParameterPageSeparator(string caption, Display.Formater.Border border) : this(caption)
        {
            Border = border;
        }

        public int Level { get; private set; }

        public Display.Formater.Border Border { get; private set; }
    }
}
