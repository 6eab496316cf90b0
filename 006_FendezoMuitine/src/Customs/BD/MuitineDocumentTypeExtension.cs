using Fendezo.Klevas;
using Fendezo.Muitine.Core.Archive;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.BD
{
    public static class MuitineDocumentTypeExtension
    {
        /// <summary>
        /// Archive row type -> document class (a MuitineDocumentHead) that opens it. Document
        /// classes add themselves with Register.
        /// </summary>
        public static Dictionary<Type, Type> ArchiveTypeClrTypeMap { get; } = new Dictionary<Type, Type>();

        /// <summary>
        /// Document kind -> document class (a MuitineDocumentHead) the package manager creates for
        /// it.
        /// </summary>
        public static Dictionary<MuitineDocumentType, Type> DocumentTypeClrTypeMap { get; } = new Dictionary<MuitineDocumentType, Type>();

        public static void Register(MuitineDocumentType documentType, Type documentClass, Type archiveType = null)
        {
            DocumentTypeClrTypeMap[documentType] = documentClass;
            if (archiveType != null)
                ArchiveTypeClrTypeMap[archiveType] = documentClass;
        }

        /// <summary>
        /// The class of the document of this kind, or null when none is registered.
        /// </summary>
        public static Type GetClrType(this MuitineDocumentType documentType)
        {
            DocumentTypeClrTypeMap.TryGetValue(documentType, out var result);
            return result;
        }

        /// <summary>
        /// Localized title of the kind; the kind's name is the key.
        /// </summary>
        public static string GetTitle(this MuitineDocumentType documentType)
        {
            return Lang.GetString(documentType.ToString());
        }

        /// <summary>
        /// The code the archives store for the kind (its name).
        /// </summary>
        public static string GetCode(this MuitineDocumentType documentType)
        {
            return documentType.ToString();
        }

        public static ArchiveKind GetByMuitineDocumentType(this MuitineDocumentType documentType)
        {
            return ArchiveKindExtensions.GetByMuitineDocumentType(documentType);
        }
    }
}
