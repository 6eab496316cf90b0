using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Differences found between two XML messages, one a line.
    /// </summary>
    public class XmlCompareInfo
    {
        public List<string> Differences { get; } = new List<string>();

        public string GetText()
        {
            return string.Join(System.Environment.NewLine, Differences);
        }
    }
}
