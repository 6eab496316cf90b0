using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Print
{
    /// <summary>
    /// Print arguments of a document kind that prints either one document or the archived
    /// documents chosen in its archive list.
    /// </summary>
    public abstract class ArchiveListPrintArgs<TArgs> : DocumentPrintArgsBase where TArgs : ArchiveListPrintArgs<TArgs>, new()
    {
        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static TArgs FromList(List<string> idList)
        {
            return new TArgs { IdList = idList };
        }
    }
}
