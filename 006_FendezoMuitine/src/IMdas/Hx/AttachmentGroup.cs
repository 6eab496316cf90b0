using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// A file attached to an IMDAS message: its name, description, MIME type and content.
    /// </summary>
    public class AttachmentGroup : HxDocumentListItem
    {
        private static readonly string[][] mimeTypes =
        {
            new[] { "application/pdf", ".pdf" },
            new[] { "image/jpeg", ".jpg" },
            new[] { "image/png", ".png" },
            new[] { "image/gif", ".gif" },
            new[] { "image/bmp", ".bmp" },
        };

        public AttachmentGroup()
        {
            CreateItems();
        }

        public AttachmentGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        public AttachmentGroup(IDocument parent, string name) : base(parent, name)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            this.name = new DocumentItem<string>(this, nameof(this.name));
            description = new DocumentItem<string>(this, nameof(description));
            mimeType = new DocumentItem<string>(this, nameof(mimeType));
            content = new DocumentItem<byte[]>(this, nameof(content));
        }

        public bool IsFileAttached => content.Value != null && content.Value.Length > 0;

        public DocumentItem<string> name { get; private set; }

        public DocumentItem<string> description { get; private set; }

        public DocumentItem<string> mimeType { get; private set; }

        public DocumentItem<byte[]> content { get; private set; }

        public string MimeTypePlain => mimeType.Value;

        public string NamePlain => name.Value;

        public string DescriptionPlain
        {
            get { return description.Value; }
            set { description.Value = value; }
        }

        /// <summary>
        /// Takes the file's content, name and MIME type (by its extension).
        /// </summary>
        public void AttachTemplate(string fileName)
        {
            content.Value = File.ReadAllBytes(fileName);
            name.Value = Path.GetFileName(fileName);
            var extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension == ".jpeg")
                extension = ".jpg";
            mimeType.Value = mimeTypes.FirstOrDefault(item => item[1] == extension)?[0];
            IsChanged = true;
        }

        /// <summary>
        /// Writes the attached content to the file.
        /// </summary>
        public void ExtractTemplate(string fileName)
        {
            File.WriteAllBytes(fileName, content.Value ?? new byte[0]);
        }

        /// <summary>
        /// Writes the attached file into the work folder and opens it with the program the
        /// system gives its type.
        /// </summary>
        public void OpenAttachment()
        {
            var fileName = Path.Combine(FendezoApplication.EnvironmentCore.WorkDirectory, Path.ChangeExtension(name.Value ?? "attachment", GetMimeTypeExtension()));
            ExtractTemplate(fileName);
            UiSystem.OpenAddress(fileName);
        }

        /// <summary>
        /// The file extension of the MIME type (".pdf"), or the attached name's own extension.
        /// </summary>
        public string GetMimeTypeExtension()
        {
            var extension = mimeTypes.FirstOrDefault(item => string.Equals(item[0], mimeType.Value, StringComparison.OrdinalIgnoreCase))?[1];
            return extension ?? Path.GetExtension(name.Value ?? string.Empty);
        }

        /// <summary>
        /// The 16x16 icon of the file type; no picture came with the program, so it is blank.
        /// </summary>
        public Image GetMimeTypeImage()
        {
            return new Bitmap(16, 16);
        }
    }
}
