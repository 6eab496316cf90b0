using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// The entries an editor of the settings pages holds; IsChanged tells whether they were edited.
    /// </summary>
    public class EditorList<T> : List<T>
    {
        public bool IsChanged { get; set; }
    }
}
