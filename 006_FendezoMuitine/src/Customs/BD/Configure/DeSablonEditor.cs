using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Editor behind a settings page: Initialize resets the entries, BeginEdit opens them for editing,
    /// Save ends the edit. Where the entries are stored is not known here, so they are kept in memory.
    /// </summary>
    public class DeSablonEditor
    {
        public DeSablonEditor(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
            SablonList = new EditorList<string>();
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        public EditorList<string> SablonList { get; private set; }

        public bool IsEditMode { get; private set; }

        public void Initialize()
        {
            SablonList.Clear();
            SablonList.IsChanged = false;
            IsEditMode = false;
        }

        public void BeginEdit()
        {
            IsEditMode = true;
        }

        public void Save()
        {
            SablonList.IsChanged = false;
            IsEditMode = false;
        }
    }
}
