using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Editor behind a settings page: Initialize reads the kept entries again (Load), BeginEdit opens
    /// them for editing, Save keeps them (Store) and ends the edit. An editor that overrides neither
    /// keeps its entries in memory only.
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
            Load();
            Entries.IsChanged = false;
            IsEditMode = false;
        }

        public void BeginEdit()
        {
            IsEditMode = true;
        }

        public void Save()
        {
            Store();
            Entries.IsChanged = false;
            IsEditMode = false;
        }

        protected virtual void Load()
        {
        }

        protected virtual void Store()
        {
        }
    }
}
