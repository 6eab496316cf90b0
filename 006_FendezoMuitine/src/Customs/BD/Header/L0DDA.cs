using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The term date of box L0; it has a caption of its own on a temporary import.
    /// </summary>
    public class L0DDA : DocumentItem<DateTime>
    {
        public L0DDA()
        {
        }

        public L0DDA(IDocument parent, string name) : base(parent, name)
        {
        }

        public bool IsTemporaryImport { get; set; }

        public new bool IsEmpty => base.IsEmpty();
    }
}
