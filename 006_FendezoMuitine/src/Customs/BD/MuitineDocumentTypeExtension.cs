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

        /// <summary>
        /// Document class -> the kind its package manager item has (the kind the package manager
        /// dispatcher makes its item for).
        /// </summary>
        public static Dictionary<Type, MuitineDocumentType> ClrTypePackageTypeMap { get; } = new Dictionary<Type, MuitineDocumentType>();

        /// <summary>
        /// The document class opens the kinds given; the first is the kind its package manager
        /// item has. Each module registers its document classes when it is set up.
        /// </summary>
        public static void Register(Type documentClass, Type archiveType, params MuitineDocumentType[] documentTypes)
        {
            foreach (var documentType in documentTypes)
                DocumentTypeClrTypeMap[documentType] = documentClass;
            ClrTypePackageTypeMap[documentClass] = documentTypes[0];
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
