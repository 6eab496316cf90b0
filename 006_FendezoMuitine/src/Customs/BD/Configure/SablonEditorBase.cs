using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Settings editor of the templates (sablonai).
    /// </summary>
    public abstract class SablonEditorBase : SettingsEditor<string>
    {
        protected SablonEditorBase(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        public EditorList<string> SablonList
        {
            get { return Entries; }
        }
    }
}
