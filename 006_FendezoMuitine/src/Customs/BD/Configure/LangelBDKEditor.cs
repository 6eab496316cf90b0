using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Editor behind a settings page: Initialize resets the entries, BeginEdit opens them for editing,
    /// Save ends the edit. Where the entries are stored is not known here, so they are kept in memory.
    /// </summary>
    public class LangelBDKEditor
    {
        public LangelBDKEditor(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
            LangelList = new EditorList<LangelInfo>();
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        public EditorList<LangelInfo> LangelList { get; private set; }

        public bool IsEditMode { get; private set; }

        public void Initialize()
        {
            LangelList.Clear();
            LangelList.IsChanged = false;
            IsEditMode = false;
        }

        public void BeginEdit()
        {
            IsEditMode = true;
        }

        public void Save()
        {
            LangelList.IsChanged = false;
            IsEditMode = false;
        }

        /// <summary>
        /// The setting of the named box; a box with no entry is editable.
        /// </summary>
        public LangelInfo GetLangelInfo(string name)
        {
            return LangelList.Find(x => x.Name == name) ?? new LangelInfo(name);
        }
    }
}
