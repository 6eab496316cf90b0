using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Something whose current record can be marked (favourite, read).
    /// </summary>
    public interface IRecordStatusHolder
    {
        RecordStatusFlags RecordStatusFlags { get; }

        bool IsReaded { get; set; }

        bool IsFovorite { get; set; }

        void SetStatus(RecordStatusFlags status, bool isTrue = false);
    }
}
