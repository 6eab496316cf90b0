using System.IO;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// A file kept for a trader log message (the message itself or its attachment).
    /// </summary>
    public class TraderLogMessageFile
    {
        public TraderLogMessageFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }

        public bool Exists => !string.IsNullOrEmpty(FileName) && File.Exists(FileName);

        public byte[] Bytes => Exists ? File.ReadAllBytes(FileName) : new byte[0];
    }
}
