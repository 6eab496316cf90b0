/*
 * Builds the page of entry-time checks for the core module: six integer module flags, each shown
 * as a captioned checkbox under a single localized separator. It defines no server or supervisor
 * parameters. The constructor registers it under the same "PagrindiniaiParametrai" key used by the
 * general page, with its own caption, and casts the base Module to CoreModule for access to the
 * flags.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Parameters;
using System;

namespace Fendezo.Muitine.Core.Module
{
  public class CheckParametersPageData : ParametersPageData
  {
    private CoreModule module;

    public CheckParametersPageData() : base()
    {
    }

    /// <summary>
    /// The cast uses "as", so module stays null if the base Module is not a CoreModule, and
    /// DefineUserParameters would then fail on its first flag.
    /// </summary>
    public CheckParametersPageData(ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CoreModule, "PagrindiniaiParametrai", Lang.GetString("ParamTikrinimas"))
    {
      this.module = this.Module as CoreModule;
    }

    protected override void DefineUserParameters(ParametersPageMemberCollection page)
    {

      page.Add(new ParameterPageSeparator(Lang.GetString("PildantTikrinti"), 1));
      // The flags are int parameters bound to checkboxes, and each one turns on checking against a
      // database or the goods nomenclature while documents are filled in.
      page.Add(new ParameterValueUiModelControl<int>(Factory, this.module._orb_flg, Lang.GetString("LROrganizacijos"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<int>(Factory, this.module._uzb_flg, Lang.GetString("UzsienioDB"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<int>(Factory, this.module._mtb_flg, Lang.GetString("MuitinesTarpininku"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<int>(Factory, this.module._prb_flg, Lang.GetString("PrekiuDB"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<int>(Factory, this.module._prb4_flg, Lang.GetString("VartotojoIgaliotoDB"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<int>(Factory, this.module._hpk_chk, Lang.GetString("PrekiuNomenklatura"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
    }

    /// <summary>
    /// Left empty, so only user-level check settings exist for this page.
    /// </summary>
    protected override void DefineServerParameters(ParametersPageMemberCollection page)
    {
    }

    protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
    {
    }
  }
}
