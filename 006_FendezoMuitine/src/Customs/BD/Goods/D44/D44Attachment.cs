using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.Smgs;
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
            MimeType = new DocumentItem<string>(this, nameof(MimeType));
            StorageId = new DocumentItem<string>(this, nameof(StorageId));
        }

        public D44Attachment(IDocument parent) : base(parent)
        {
            FileName = new DocumentItem<string>(this, nameof(FileName));
            Description = new DocumentItem<string>(this, nameof(Description));
            Type = new DocumentItem<string>(this, nameof(Type));
            MimeType = new DocumentItem<string>(this, nameof(MimeType));
            StorageId = new DocumentItem<string>(this, nameof(StorageId));
        }

        public bool IsFileAttached => Content != null;

        public DocumentItem<string> FileName { get; }

        public DocumentItem<string> Description { get; }

        public DocumentItem<string> Type { get; }

        /// <summary>
        /// The attached file's bytes; those of a saved attachment are read from its stored file.
        /// </summary>
        public byte[] Content
        {
            get => content ?? (content = string.IsNullOrEmpty(StorageId.Value) ? null : DocumentRowMapper.Read<arch_priedai>(EnvironmentCore ?? MuitineApplication.Environment, StorageId.Value)?.turinys);
            set => content = value;
        }

        private byte[] content;

        public DocumentItem<string> MimeType { get; }

        /// <summary>
        /// The key of the attachment's stored file (arch_priedai).
        /// </summary>
        public DocumentItem<string> StorageId { get; }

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
            MimeType.Value = MimeTypes.TryGetValue(Path.GetExtension(fileName), out mimeType) ? mimeType : null;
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
            var extension = MimeTypes.FirstOrDefault(item => item.Value == MimeType.Value).Key;
            return extension ?? Path.GetExtension(FileName.Value ?? string.Empty);
        }

        /// <summary>
        /// The picture of an attached image file; other types have none.
        /// </summary>
        public Image GetMimeTypeImage()
        {
            if (Content == null || MimeType.Value == null || !MimeType.Value.StartsWith("image/"))
                return null;
            using (var stream = new MemoryStream(Content))
                return new Bitmap(Image.FromStream(stream));
        }

        /// <summary>
        /// Writes the attachment's stored file (arch_priedai), or deletes it once the attachment
        /// is deleted.
        /// </summary>
        public void SaveStorageItem()
        {
            var environment = EnvironmentCore ?? MuitineApplication.Environment;
            var row = string.IsNullOrEmpty(StorageId.Value) ? null : DocumentRowMapper.Read<arch_priedai>(environment, StorageId.Value);
            if (IsDeleted)
                row?.Delete();
            if (IsDeleted || content == null)
                return;
            if (row == null)
            {
                StorageId.Value = Guid.NewGuid().ToString("N");
                row = new arch_priedai { EnvironmentCore = environment, IsNew = true, id = StorageId.Value };
            }
            row.turinys = content;
            row.Save();
        }
    }
}
