/*
 * Abstract base for query templates that adds database-path selection and favourite marking to
 * QueryTemplateCore. Each constructor reads the RecordAttribute of the ORM type. That attribute,
 * together with ForbidShowFavorites, decides whether the template holds record status and gets a
 * QueryRecordStatusManager. Initialize points the thread-specific database path at the ORM type
 * before base initialization. The favourites column is an IIF over an IN list of @fav parameters.
 * Building FavoritesExpression fills favoritesKeys, and AddFavoritesParameters reads that list, so
 * it must run after the expression is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Plantilla para consultas.
    /// </summary>
    public abstract class QueryTemplate : QueryTemplateCore, IQueryRecordStatusHolder
    {
        /// <summary>
        /// Setting this to true hides favourites even when the ORM record attribute enables them.
        /// </summary>
        public bool ForbidShowFavorites { get; set; } = false;

        public QueryTemplate()
            : base()
        {
            var type = this.GetOrmType();
            // The attribute is loaded in every constructor because IsRecordStatusHolder reads
            // recordAttribute.Favorites.
            recordAttribute = OrmUtilities.GetRecordAttribute(type);
        }

        public QueryTemplate(QueryTemplateCore parent, string prefix, string caption, string joinExpression)
            : base(parent, prefix, caption, joinExpression)
        {
            var type = this.GetOrmType();
            recordAttribute = OrmUtilities.GetRecordAttribute(type);
        }

        public void SetDatabasePath(MuitineEnvironment environment)
        {
            var type = this.GetOrmType();
            // A template with no ORM type leaves the environment's path unchanged.
            if (type != null) environment.ThreadSpecificDatabasePath = environment.GetDatabasePath(type,true);
        }

        /// <summary>
        /// This constructor loads the record attribute from the ORM type like the others.
        /// </summary>
        public QueryTemplate(QueryTemplateCore parent, string prefix, string caption, string joinExpression, QueryJoinType joinType)
            : base(parent, prefix, caption, joinExpression, joinType)
        {
            var type = this.GetOrmType();
            recordAttribute = OrmUtilities.GetRecordAttribute(type);
        }

        public override bool IsReportTemplate
        {
            get
            {
                return true;
            }
        }

        protected override void InitializeSavedSettings()
        {
        }

        public override void Initialize()
        {
            // The thread-specific path is already chosen by the time base initialization runs.
            SetDatabasePath(MuitineApplication.Environment);

            base.Initialize();
        }

        private RecordAttribute recordAttribute;

        public override RecordStatusManager GetStatusManager()
        {
            if (IsRecordStatusHolder)
                return new QueryRecordStatusManager(this);

            return null;
        }

        /// <summary>
        /// All three conditions must hold: the base reports a status holder, the ORM record
        /// attribute enables favourites, and ForbidShowFavorites is false.
        /// </summary>
        public override bool IsRecordStatusHolder => base.IsRecordStatusHolder && recordAttribute.Favorites
            && !ForbidShowFavorites;

        public override string FovoriteMarkFieldName => "isfavorite";

        public override string FovoriteStringFieldName => "";

        public override string ReadedMarkFieldName => "isreaded";

        public override string ReadedStringFieldName => "";

        public override string FavoritesExpression
            => EnvironmentCore.Database.AdjustExpression(
                $"IIF({EnvironmentCore.Database.AdjustInListExpression($"{this.QueryId}{Prefix}.{KeyField.OriginalValue}", GetFavoritesKeys())}, 1, -1)", false);

        /// <summary>
        /// Null when the status manager is missing or is not a QueryRecordStatusManager.
        /// </summary>
        public override FavoritesDescriptor Favorites => (StatusManager as QueryRecordStatusManager)?.Favorites;

        private List<string> favoritesKeys = new List<string>();

        private string GetFavoritesKeys()
        {
            // With no descriptor or no usable keys, the list is a quoted blank literal, so no
            // parameters are needed.
            var nullResult = "\" \"";
            // Reset on each call, so keys left from a previous build never turn into parameters.
            favoritesKeys = new List<string>();

            if (Favorites == null) return nullResult;

            // Blank Ids are skipped and others trimmed and passed as parameters, e.g. ids "A " and
            // "B" give @fav0, @fav1 with the values "A" and "B".
            favoritesKeys = Favorites.List
                .Where(item => !string.IsNullOrWhiteSpace(item.Id))
                .Select(item => item.Id.Trim()).ToList();

            if (favoritesKeys.Count == 0) return nullResult;

            // Only parameter names go into the SQL text. AddFavoritesParameters supplies the
            // values later.
            var result = string.Join(", ", favoritesKeys.Select((key, index) => "@fav" + index));

            return result;
        }

        /// <summary>
        /// Adds the values of the favourites' keys that the last FavoritesExpression names.
        /// </summary>
        public void AddFavoritesParameters(List<System.Data.Common.DbParameter> parameters, Func<string, object, System.Data.Common.DbParameter> parameterFactory)
        {
            // The caller's factory creates each parameter, pairing @fav{i} with favoritesKeys[i].
            // Nothing is added when the list is empty.
            for (int index = 0; index < favoritesKeys.Count; index++)
                parameters.Add(parameterFactory("@fav" + index, favoritesKeys[index]));
        }

        public void UpdateFavoritesExpression()
        {
            if (!IsRecordStatusHolder) return;

            // The field is indexed directly, so the favourites field must already exist whenever
            // the template holds record status.
            var field = Fields[FavoritesKey];

            // Assigning the expression evaluates FavoritesExpression, which also refreshes
            // favoritesKeys for the next parameter pass.
            field.SourceExpression = this.FavoritesExpression;
        }

        protected void SetFieldOptions(string key, Action<TemplateField> optionsSetter)
        {
            // A key not found in Fields is skipped silently, and the setter is not called.
            if (!Fields.Contains(key)) return;

            var field = Fields[key];

            optionsSetter(field);
        }

        /// <summary>
        /// Every row is treated as read, because the expression is the database's form of boolean
        /// true.
        /// </summary>
        public override string ReadedExpression => EnvironmentCore.Database.AdjustBooleanExpression(true);

        public override string FovoritesStringExpression => "";

        public override string ReadedStringExpression => "";

        public string StatusFieldName => "";

        RecordStatusFlags IRecordStatusHolder.RecordStatusFlags
        {
            // The explicit interface members forward to the inherited status members.
            get => RecordStatusFlags;
        }

        bool IRecordStatusHolder.IsReaded
        {
            get => IsReaded;
            set => IsReaded = value;
        }

        bool IRecordStatusHolder.IsFovorite
        {
            get => IsFovorite;
            set => IsFovorite = value;
        }

        void IRecordStatusHolder.SetStatus(RecordStatusFlags status, bool isTrue = false) =>
                SetStatus(status, isTrue);
    }
}
