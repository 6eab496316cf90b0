using System;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// The accept of a form; a handler sets Cancel to keep the form open. AdditionalParameters
    /// tells the accept action which way it was asked for (for example a save instead of a send).
    /// </summary>
    public class AcceptEventArgs : EventArgs
    {
        public bool Cancel { get; set; }

        public object AdditionalParameters { get; set; }
    }
}
