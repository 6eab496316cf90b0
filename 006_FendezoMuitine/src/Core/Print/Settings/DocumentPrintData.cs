using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Print.Settings
{
    /// <summary>
    /// The printed forms of one document kind.
    /// </summary>
    public class DocumentPrintData
    {
        public string Name { get; set; }

        public List<PrintForm> FormDataList { get; set; } = new List<PrintForm>();

        /// <summary>
        /// The options the caller asked the forms for.
        /// </summary>
        public bool[] Options { get; set; } = new bool[0];

        /// <summary>
        /// The main form, or the first one when none is marked.
        /// </summary>
        public PrintForm DefaultPrintFormRecord => FormDataList.FirstOrDefault(item => item.IsMainForm) ?? FormDataList.FirstOrDefault();
    }
}
