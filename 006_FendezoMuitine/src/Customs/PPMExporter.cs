using System;
using System.ComponentModel;

namespace Fendezo.Muitine.Customs
{
    public class PPMExporter
    {
        public string Folder { get; set; }

        public bool ThrowsException { get; set; }

        public event Action<string, CancelEventArgs> ShowConfirmRequest;
    }
}
