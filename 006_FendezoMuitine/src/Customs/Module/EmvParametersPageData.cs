/*
 * Parameters page, grouped under "BdParametrai" for the Mdas module with the "EmVartai" title,
 * that edits login data for the EmvSystems.Esis communicators. DefineUserParameters loads that
 * data into the parameters field and, only if loading succeeded, adds a custom control whose
 * editor works on that same object. AdditionalSaveAction later saves it after the base save.
 * Server and supervisor scopes get no members.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using System.Collections.Generic;

    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Orm;
    using Fendezo.Klevas.Core.Parameters;
    using static Fendezo.Klevas.Lang;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Messages;
    using Fendezo.Muitine.Core.Parameters;
    using Fendezo.Muitine.Emv;
    using Fendezo.Muitine.Emv.Messages;
    using Fendezo.Muitine.Mdas;
    using JetBrains.Annotations;

    public class EmvParametersPageData : ParametersPageData
    {
        private MdasModule module;

        /// <summary>
        /// Login data shared by the editor control and the save step; stays null until
        /// DefineUserParameters builds it without an exception.
        /// </summary>
        private EmvLoginData parameters;

        public EmvParametersPageData()
        {
        }

        public EmvParametersPageData([NotNull] ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.MdasModule, "BdParametrai", GetString("EmVartai"))
        {
            // Null when the base Module is not an MdasModule.
            module = Module as MdasModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            var isAbleToEdit = true;
            // Any exception while finding communicators or building the login data is swallowed
            // and only hides the editor, so the page still opens without it.
            try
            {
                IEnumerable<TraderApplicationRunner> runners = new EmvSystemCommunicator { Mode = TraderApplicationMode.ModuleContext }.GetCommunicators(EmvSystems.Esis);
                parameters = new EmvLoginData(runners, true);
            }
            catch
            {
                isAbleToEdit = false;
            }

            if (isAbleToEdit)
            {
                page.Add(new ParameterPageCustomControl(() =>
                {
                    // Built in edit mode over the shared parameters object, so changes made here
                    // are what AdditionalSaveAction saves.
                    var screenUiModelController = new EmvParametersUiModelController(Factory, parameters) { IsEditMode = true };
                    var uiModelDescriptor = new EmvParametersUiModelDescriptor(screenUiModelController);
                    uiModelDescriptor.Initialize(Factory);
                    IUiContainer control = (IUiContainer)uiModelDescriptor.GetControl();
                    control.AutoSize = false;
                    // Sized to its own preferred dimensions, kept at least 200 by 200, then docked
                    // to fill the page.
                    control.Size = control.GetDimensions();
                    control.MinimumSize = new System.Drawing.Size(200, 200);
                    control.UiDockStyle = UiDockStyle.Fill;
                    return control;
                }));
            }
        }

        public override void AdditionalSaveAction()
        {
            base.AdditionalSaveAction();
            // Skipped while parameters is null, as when loading threw before it was ever assigned.
            parameters?.Save();
        }

        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
        }

        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }
    }
}
