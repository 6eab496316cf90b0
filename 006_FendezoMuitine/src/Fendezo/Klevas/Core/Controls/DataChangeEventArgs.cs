using System;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Notice that stored data changed: the row type, the identity of the changed record, and an
    /// object that came with the change (for example a result that lists what was updated).
    /// </summary>
    public class DataChangeEventArgs : EventArgs
    {
        public DataChangeEventArgs(Type type, object identity, object identityObject = null, bool isInteractive = false)
        {
            Type = type;
            Identity = identity;
            IdentityObject = identityObject;
            IsInteractive = isInteractive;
        }

        public Type Type { get; set; }

        public object Identity { get; set; }

        public object IdentityObject { get; set; }

        /// <summary>
        /// True when the change was made by the user on screen, false when it came from a
        /// background job.
        /// </summary>
        public bool IsInteractive { get; set; }
    }
}
