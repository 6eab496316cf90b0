using System;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// Carries an object to the handlers; a handler may also put one there for the sender.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs()
        {
        }

        public ObjectEventArgs(object sourceObject)
        {
            SourceObject = sourceObject;
        }

        public object SourceObject { get; set; }
    }
}
