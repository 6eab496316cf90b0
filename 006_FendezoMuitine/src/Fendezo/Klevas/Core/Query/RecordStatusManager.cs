using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Reads and sets the marks of a holder's current record.
    /// </summary>
    public abstract class RecordStatusManager
    {
        protected RecordStatusManager(IRecordStatusHolder statusHolder)
        {
            StatusHolder = statusHolder;
        }

        public IRecordStatusHolder StatusHolder { get; }

        public abstract void SetRecordStatus(RecordStatusFlags status, bool isTrue = true);

        public abstract RecordStatusFlags GetRecordStatusFlags();
    }
}
