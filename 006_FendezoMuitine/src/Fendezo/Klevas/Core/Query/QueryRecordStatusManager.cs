/*
 * Tracks the favourite mark of a query template's current row. Favourites descriptors are loaded
 * once per type and kept in a static cache shared by every manager. The type is the template's ORM
 * type, or the holder's runtime type for any other holder. Setting a favourite stores the trimmed
 * row key and rebuilds the template's favourites expression. Reading a status compares the trimmed
 * key with the cached list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Administra el estado de favoritos de los registros de plantillas de consulta.
    /// </summary>
    internal class QueryRecordStatusManager : RecordStatusManager
    {
        /// <summary>
        /// A static map with one descriptor per type for all instances. Entries are added on first
        /// use and never removed here.
        /// </summary>
        private static Dictionary<Type, FavoritesDescriptor> favoritesCache =
            new Dictionary<Type, FavoritesDescriptor>();

        private Type type;

        public virtual FavoritesDescriptor Favorites
        {
            get
            {
                // On a miss the descriptor is loaded and stored, so later managers for the same
                // type reuse that same object.
                if (favoritesCache.TryGetValue(type, out var value)) return value;

                var result = FavoritesDescriptor.Get(type);

                favoritesCache.Add(type, result);

                return result;
            }
        }
        
        public QueryRecordStatusManager(IQueryRecordStatusHolder statusHolder)
            : base(statusHolder)
        {
            // Templates are keyed by their ORM type rather than by their own class, so all
            // templates over one ORM type share favourites.
            if (statusHolder is QueryTemplateCore tplate)
                type = tplate.GetOrmType();
            else
                type = statusHolder.GetType();
        }

        public override void SetRecordStatus(RecordStatusFlags status, bool isTrue = true)
        {
            // Only the favourite flag is handled. HasFlag also matches combined values that
            // include it, and any other flag is ignored.
            if (!status.HasFlag(RecordStatusFlags.IsFovorite)) return;

            var template = StatusHolder as QueryTemplate;
            var row = template?.GetCurrentRow();

            // A holder that is not a QueryTemplate, or has no current row, leaves favourites
            // unchanged.
            if (row == null) return;

            var rowKeyValue = row[template.KeyField].ToString().Trim();

            // The key is stored trimmed here, as reading compares trimmed keys.
            Favorites.Set(rowKeyValue, isTrue);
            // Rebuilds the favourite field's source expression so the changed key list reaches the
            // next query.
            template.UpdateFavoritesExpression();
        }

        public override RecordStatusFlags GetRecordStatusFlags()
        {
            // A direct cast, so a holder that is not a QueryTemplate throws here instead of being
            // ignored.
            var template = (QueryTemplate)StatusHolder;
            var row = template.GetCurrentRow();

            if (row == null) return RecordStatusFlags.None;

            // A null key value gives a null keyValue, which matches only a favourite whose Id is
            // null.
            var keyValue = row[template.KeyField]?.ToString()?.Trim();

            if (Favorites.List.Any(item => item.Id == keyValue)) return RecordStatusFlags.IsFovorite;

            return RecordStatusFlags.None;
        }
    }
}
