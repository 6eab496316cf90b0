/*
 * Print options form for a BD document that remembers the "print all VD" choice in an environment
 * parameter that defaults to false. The constructor stores the document and its print arguments
 * and builds the controller. Initialize shows the option only when the document has VD and seeds
 * it from the parameter. A checkbox click saves the choice and copies it to the three individual
 * VD flags. OnFormLoad re-seeds PrintAllVd from the saved value before the base load runs.
 */
using System;

using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;

using Fendezo.Muitine.Customs.Print;

using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd.Print
{
public class BdPrintUiModellForm : PrintUiModelFormBase
{
  
  BDDocument bd;
	BdDocumentPrintArgs args;
  

	public MuitineEnvironmentParameter<bool> VdCheckedParameter { get; set; }
	/// <summary>
	/// When no arguments are given, they are derived from the document itself.
	/// </summary>
	public BdPrintUiModellForm(BDDocument document): this(document, BdDocumentPrintArgs.FromBd(document)) {}

	public BdPrintUiModellForm(BDDocument document, BdDocumentPrintArgs arguments)
	{
		this.bd = document;
		args = arguments;
		Controller = GetController(UiSystem.Instance.Factory, arguments);
		VdCheckedParameter = new MuitineEnvironmentParameter<bool>(MuitineApplication.Environment, "VdCheckedParameter", false, "", "");
	}

	public override void Initialize(IUiModelController controller, bool isFromBase = false)
	{
		base.Initialize(controller, isFromBase);
		var ctrl = controller as PrintUiModelController;

		
		args.IsVdAllVisible = bd.HasVd;
		args.PrintAllVd = VdCheckedParameter.Value;

		ctrl.PrintAllVdCheckBox.Click += (sender, e) =>
		{
			VdCheckedParameter.Value = args.PrintAllVd;
			// All three VD flags end up equal to PrintAllVd, so checking the box selects every VD
			// part and unchecking clears them.
			args.PrintVd = (bool)VdCheckedParameter;
			args.PrintVdBis = (bool)VdCheckedParameter;
			args.PrintVdSecond = (bool)VdCheckedParameter;
		};
  }

  public override void OnFormLoad()
	{
		// The null check covers a form loaded before the constructor has assigned args.
		if (args != null) args.PrintAllVd = VdCheckedParameter.Value;
    base.OnFormLoad();
  }
}
}
