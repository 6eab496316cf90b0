namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas;
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Parameters;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Parameters;

    /// <summary>
    /// Class PildymasBDKParametersPageData
    /// </summary>
    public class PildymasBDKParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Assigned only by the rootNode constructor; the parameterless constructor leaves it null,
        /// so DefineUserParameters and RefreshUserParameters need an instance built with a root
        /// node.
        /// </summary>
        private CustomsModule module;

        /// <summary>
        /// Initializes a new instance of the <see cref="PildymasBDKParametersPageData" /> class.
        /// </summary>
        public PildymasBDKParametersPageData() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PildymasBDKParametersPageData" /> class.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        public PildymasBDKParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "BdkParametrai", Lang.GetString("Pildymas"))
        {
            // The "as" cast yields null if the base class resolved a module of another type, and
            // every later member access would then throw.
            module = Module as CustomsModule;
        }

        /// <summary>
        /// Defines the user parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Lang.GetString("Pildymas"), Klevas.Core.Display.Formater.Border.Top));
            // Two separators with top and bottom borders frame the group of controls below as one
            // boxed section.
            page.Add(new ParameterPageSeparator(null, Klevas.Core.Display.Formater.Border.Top | Klevas.Core.Display.Formater.Border.Bottom));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.BDKdal_fil, Lang.GetString("IrasytiBDK"), null, true));
            // This and the next control both bind BDKdal_num, so the value shows both as a
            // captioned multi-line box and as a caption text box labelled by lblDal1; both stay in
            // step because they share one parameter.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.BDKdal_num, null, null, true, height: 130) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.BDKdal_num, module.lblDal1, () => Factory.UserInterface.TextBoxes.CaptionTextBox, true));
            page.Add(new ParameterPageSeparator());
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.BDKSarCorr, Lang.GetString("IrasasIvairusNemodifikuojamas")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.BDKGo2NxtPrk, Lang.GetString("PereitiPrieSekSiuntos")));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.BDKGavEoriKod, Lang.GetString("PakeistiKodaEORI")));
        }

        /// <summary>
        /// Defines the server parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Defines the supervisor parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Refreshes the user parameters.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);

            // The number controls follow the BDKdal_fil check box: they are editable only while it
            // is ticked, and the stored number is kept but locked when it is cleared.
            var value = GetValue<bool>(module.BDKdal_fil);
            if (value)
                page.ExecuteValueMember(module.BDKdal_num, item => item.Enabled = true);
            else
                page.ExecuteValueMember(module.BDKdal_num, item => item.Enabled = false);
        }
    }
}
