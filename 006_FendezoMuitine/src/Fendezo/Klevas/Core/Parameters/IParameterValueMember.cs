using System;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// A page member that edits a parameter.
    /// </summary>
    public interface IParameterValueMember
    {
        object Parameter { get; }

        /// <summary>
        /// The page goes on in a new line after this member.
        /// </summary>
        bool GotoNewLine { get; }

        event EventHandler ValueChanged;
    }
}
