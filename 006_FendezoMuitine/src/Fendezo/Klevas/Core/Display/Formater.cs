using System;

namespace Fendezo.Klevas.Core.Display
{
    /// <summary>
    /// How a screen element is set off from the elements around it.
    /// </summary>
    public static class Formater
    {
        /// <summary>
        /// The sides of an element that get a line.
        /// </summary>
        [Flags]
        public enum Border
        {
            None = 0,
            Top = 1,
            Bottom = 2
        }
    }
}
