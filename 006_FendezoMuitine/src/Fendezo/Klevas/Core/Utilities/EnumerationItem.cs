using System;

namespace Fendezo.Klevas.Core.Utilities
{
    /// <summary>
    /// A value to choose from with the text it shows; the text is asked for each time it is shown.
    /// </summary>
    public class EnumerationItem
    {
        public EnumerationItem(object key, Func<object, string> textGetter)
        {
            Key = key;
            TextGetter = textGetter;
        }

        /// <summary>
        /// The value kept when the item is chosen.
        /// </summary>
        public object Key { get; private set; }

        /// <summary>
        /// The same as Key.
        /// </summary>
        public object Identity => Key;

        public Func<object, string> TextGetter { get; private set; }

        public string Text => TextGetter == null ? Convert.ToString(Key) : TextGetter(this);

        /// <summary>
        /// The same as Text.
        /// </summary>
        public string Description => Text;

        public override string ToString()
        {
            return Text;
        }
    }
}
