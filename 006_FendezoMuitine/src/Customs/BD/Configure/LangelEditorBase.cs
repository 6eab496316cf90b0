using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Settings editor of the boxes (langeliai) of a document.
    /// </summary>
    public abstract class LangelEditorBase : SettingsEditor<LangelInfo>
    {
        protected LangelEditorBase(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        public EditorList<LangelInfo> LangelList
        {
            get { return Entries; }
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
