/*
 * Bit flags for a record's status; IsFovorite is bit 1.
 */
using System;

namespace Fendezo.Klevas.Core.Orm
{
    [Flags]
    public enum RecordStatusFlags
    {
        None = 0,
        IsFovorite = 1
    }
}
