/*
 * Backs the edit form for one organisation guarantee row by supplying four text boxes bound to the
 * fields "ctipas", "cgrn", "cnumer" and "ckodas". InitializeControls registers each box as a Lazy
 * factory. The constructor maps each field name to a getter for the matching property.
 * GetControlByDataSource resolves a field name through that map. A box is therefore built on its
 * first lookup or property read.
 */
using System.Collections.Generic;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Basic.Classification;
using System;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgaGarUiModelController : ClassificationUiModelController
    {
        private Lazy<UiModelControl> tipasTextBox;
        private Lazy<UiModelControl> garantijaTextBox;
        private Lazy<UiModelControl> polisasTextBox;
        private Lazy<UiModelControl> kodasTextBox;

        public UiModelControl TipasTextBox => tipasTextBox.Value;
        public UiModelControl GarantijaTextBox => garantijaTextBox.Value;
        public UiModelControl PolisasTextBox => polisasTextBox.Value;
        public UiModelControl KodasTextBox => kodasTextBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // Lazy holds back each GetTextBox call until the matching property is first read, so a
            // box that is never requested is never built.
            tipasTextBox = new Lazy<UiModelControl>(() => GetTextBox("ctipas", 50, true, true));
            garantijaTextBox = new Lazy<UiModelControl>(() => GetTextBox("cgrn", 300, true, true));
            polisasTextBox = new Lazy<UiModelControl>(() => GetTextBox("cnumer", 300, true, true));
            kodasTextBox = new Lazy<UiModelControl>(() => GetTextBox("ckodas", 50, true, true));

        }

        private Dictionary<string, Func<IUiModelControl>> controls;

        /// <summary>
        /// Invokes the registered getter, which may trigger the lazy creation; a name with no
        /// entry, such as "xyz", yields null.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            if (controls.ContainsKey(dataSource))
                return controls[dataSource].Invoke();
            else
                return null;
        }

        public OrgaGarUiModelController(Factory factory, Organizacijos.orgagar dataSource)
            : base(factory, dataSource)
        {
            // The getters read the properties at call time rather than capturing the Lazy fields,
            // so they work whichever of this map and InitializeControls is set up first.
            controls = new Dictionary<string, Func<IUiModelControl>> {
                {"ctipas", ()=>TipasTextBox},
                {"cgrn", ()=>GarantijaTextBox},
                {"cnumer", ()=>PolisasTextBox},
                {"ckodas", ()=>KodasTextBox}};

        }

    }

}
