using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Editor behind a settings page: Initialize resets the entries, BeginEdit opens them for editing,
    /// Save ends the edit. Where the entries are stored is not known here, so they are kept in memory.
    /// </summary>
    public abstract class SettingsEditor<T>
    {
        protected SettingsEditor(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
            Entries = new EditorList<T>();
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        protected EditorList<T> Entries { get; private set; }

        public bool IsEditMode { get; private set; }

        public void Initialize()
        {
            Entries.Clear();
            Entries.IsChanged = false;
            IsEditMode = false;
        }

        public void BeginEdit()
        {
            IsEditMode = true;
        }

        public void Save()
        {
            Entries.IsChanged = false;
            IsEditMode = false;
        }
    }
}
