using System;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Settings editor of the templates (sablonai): the names of the boxes of a good that the
    /// template commands copy, kept for the user under the editor's name.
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

        private ParameterEngineCore<string> Stored
        {
            get { return Environment.GetUserParameter(GetType().Name, "", "", "Sablonas"); }
        }

        protected override void Load()
        {
            SablonList.AddRange(Stored.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        protected override void Store()
        {
            Stored.Value = string.Join(",", SablonList);
        }
    }
}
