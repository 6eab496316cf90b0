using System.IO;
using System.Linq;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Query;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// Keeps the query's current setting as a profile file in the query's settings folder: as a
    /// new profile, or over the chosen one.
    /// </summary>
    public class QuerySettingSaverData
    {
        public QuerySettingSaverData(QueryEngineCore engine)
        {
            Engine = engine;
        }

        public QueryEngineCore Engine { get; private set; }

        /// <summary>
        /// The profile written over when OverwriteProfileMode is set.
        /// </summary>
        public QuerySettingCore ChoosedSetting { get; set; }

        /// <summary>
        /// The profile is kept without its filters.
        /// </summary>
        public bool ForbidSaveFilters { get; set; }

        /// <summary>
        /// The quick filter of the list is kept with the profile's filters.
        /// </summary>
        public bool MustSaveQuickFilters { get; set; }

        public bool NewProfileMode { get; set; }

        public bool OverwriteProfileMode { get; set; }

        /// <summary>
        /// Writes the profile; returns the setting written, null when there is none to write.
        /// </summary>
        public QuerySettingCore Save()
        {
            QuerySettingCore current = Engine.CurrentSetting;
            QuerySettingCore target;
            if (OverwriteProfileMode && ChoosedSetting != null)
            {
                target = ChoosedSetting;
                if (current != null && current != target)
                    CopyContents(current, target);
            }
            else if (NewProfileMode && current != null)
            {
                target = QueryManagerCore.Instance.CreateQuerySetting(Engine);
                target.FillFrom(current);
                target.Guid = System.Guid.NewGuid().ToString("D").ToUpperInvariant();
                target.SystemGuid = "";
                target.IsSystem = false;
                target.IsDefault = false;
                target.User = Engine.User;
                Engine.Settings.Add(target);
            }
            else
            {
                target = current;
            }
            if (target == null)
                return null;

            QuerySetting written = new QuerySetting(Engine);
            written.FillFrom(target);
            written.IsNew = false;
            if (ForbidSaveFilters)
                written.Filters.Clear();
            else if (MustSaveQuickFilters)
                written.Filters.AddRange(Engine.QuickFilter.Where(item => item != null));
            written.AttachItems();

            string directory = ((QueryEngine)Engine).DataPath;
            Engine.Environment.CheckDirectory(directory);
            using (TextWriter writer = new StreamWriter(Path.Combine(directory, target.Guid + ".xml")))
            {
                QueryManagerCore.Instance.GetXmlSerializer(new QuerySettingCore[] { written }).Serialize(writer);
            }
            target.IsNew = false;
            return target;
        }

        /// <summary>
        /// Takes the contents (columns, sorts, groups, filters, limits) of the source, keeping the
        /// target's own identity and name.
        /// </summary>
        private static void CopyContents(QuerySettingCore source, QuerySettingCore target)
        {
            string guid = target.Guid, systemGuid = target.SystemGuid, name = target.Name, description = target.Description, user = target.User;
            bool isSystem = target.IsSystem, isDefault = target.IsDefault;
            int id = target.Id;
            target.FillFrom(source);
            target.Guid = guid;
            target.SystemGuid = systemGuid;
            target.Name = name;
            target.Description = description;
            target.User = user;
            target.IsSystem = isSystem;
            target.IsDefault = isDefault;
            target.Id = id;
        }
    }
}
