/*
 * Declares NotificationType with two values, LogicValidation and CollectionDocuments, to tell
 * notification kinds apart.
 */
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Query;

namespace Fendezo.Muitine.Core.Document
{
    public enum NotificationType
    {
        LogicValidation,
        CollectionDocuments
    }
}
