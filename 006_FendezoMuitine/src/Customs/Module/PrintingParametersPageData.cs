/*
 * Defines the printing parameter page of the customs module as one custom control rather than
 * bound value members. The control is a print parameters list built from the document groups that
 * PrintData.LoadXml returns. It is created inside a delegate, and the list reloads its data each
 * time an edit finishes. The server and supervisor levels add nothing, and the refresh only calls
 * the base.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Core.Print.Settings;
using System;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.Customs.Module
{
	public class PrintingParametersPageData : Fendezo.Muitine.Core.Parameters.ParametersPageData
	{
		private CustomsModule module;
		public PrintingParametersPageData()
		{

		}
		public PrintingParametersPageData(ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "SpausdinimoParametrai", Lang.GetString("Printing"))
		{
			module = Module as CustomsModule;
		}
		protected override void DefineUserParameters(ParametersPageMemberCollection page)
		{
			// The delegate runs whenever the control is built, so each run loads the XML again and
			// creates a new descriptor.
			page.Add(new ParameterPageCustomControl(() =>
			{
				PrintParametersUiModelListDescriptor descriptor = new PrintParametersUiModelListDescriptor(new PrintDocumentGroupsList(PrintData.LoadXml()));

				descriptor.Initialize(Factory);

				// The direct cast throws InvalidCastException if GetControl returns something that
				// does not implement IUiContainer.
				IUiContainer c = (IUiContainer)descriptor.GetControl();

				// Refreshing on EditModeFinished keeps the shown list in step with the edit just
				// completed.
				descriptor.EditModeFinished += sender => descriptor.PerformRefreshData();

				c.Size = new Size(600, 850);
				c.UiDockStyle = UiDockStyle.Fill;


				return c;
			}));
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
