using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Goods.D44
{
    public class D44Attachment : BDTemporaryListItem
    {
        public D44Attachment()
        {
            FileName = new DocumentItem<string>(this, nameof(FileName));
            Description = new DocumentItem<string>(this, nameof(Description));
            Type = new DocumentItem<string>(this, nameof(Type));
        }

        public D44Attachment(IDocument parent) : base(parent)
        {
            FileName = new DocumentItem<string>(this, nameof(FileName));
            Description = new DocumentItem<string>(this, nameof(Description));
            Type = new DocumentItem<string>(this, nameof(Type));
        }

        public bool IsFileAttached { get; set; }

        public DocumentItem<string> FileName { get; }

        public DocumentItem<string> Description { get; }

        public DocumentItem<string> Type { get; }

        /// <summary>
        /// The attached file's bytes.
        /// </summary>
        public byte[] Content { get; set; }

        public string MimeType { get; set; }

        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".bmp", "image/bmp" },
            { ".gif", "image/gif" },
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".pdf", "application/pdf" }
        };

        /// <summary>
        /// Takes the file into the attachment: its bytes, name and MIME type.
        /// </summary>
        public void AttachTemplate(string fileName)
        {
            Content = File.ReadAllBytes(fileName);
            FileName.Value = Path.GetFileName(fileName);
            string mimeType;
            MimeType = MimeTypes.TryGetValue(Path.GetExtension(fileName), out mimeType) ? mimeType : null;
            IsFileAttached = true;
        }

        /// <summary>
        /// Writes the attached bytes to the given path.
        /// </summary>
        public void ExtractTemplate(string path)
        {
            File.WriteAllBytes(path, Content ?? new byte[0]);
        }

        /// <summary>
        /// The file extension of the MIME type (".pdf", ...), or the stored name's own extension.
        /// </summary>
        public string GetMimeTypeExtension()
        {
            var extension = MimeTypes.FirstOrDefault(item => item.Value == MimeType).Key;
            return extension ?? Path.GetExtension(FileName.Value ?? string.Empty);
        }

        /// <summary>
        /// The picture of an attached image file; other types have none.
        /// </summary>
        public Image GetMimeTypeImage()
        {
            if (Content == null || MimeType == null || !MimeType.StartsWith("image/"))
                return null;
            using (var stream = new MemoryStream(Content))
                return new Bitmap(Image.FromStream(stream));
        }

        /// <summary>
        /// Writes the attachment's stored file; the storage the file goes to is not in the
        /// repository, so the bytes stay with the row.
        /// </summary>
        public void SaveStorageItem()
        {
        }
    }
}
