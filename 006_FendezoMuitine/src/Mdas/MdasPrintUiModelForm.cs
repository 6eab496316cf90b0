/*
 * Provides a modal print window for a NewMdas document that lists report templates. The controller
 * builds the list lazily, on the first read of TemplatePrintList. It starts from the query
 * manager's document templates, adds every file in the user Templates/Mdas directory, then adds
 * program SystemReports/Mdas files whose file name is not already listed. A user template
 * therefore hides a program template with the same name. The descriptor places that list as a
 * resizable custom group, and the form connects controller and descriptor. Two further descriptors
 * put a RepresentativeUiModelController into edit mode and show a single field: the RIN box or the
 * password box.
 */
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Mdas.Messages;
using System;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Mdas
{
    public class MdasPrintUiModelDescriptor : UiModelDescriptor<MdasPrintUiModelController>
    {
        public MdasPrintUiModelDescriptor(MdasPrintUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(
                new Klevas.Core.Controls.UiModelGroupCustom(controller.TemplatePrintList) { Resizable = true }
            );
        }
    }

    public class MdasPrintUiModelController : Klevas.Core.Controls.UiModelController<NewMdas>
    {

        NewMdas newMdas1 = new NewMdas();
        /// <summary>
        /// Field initializers, so both paths are built from the environment directories whenever a
        /// controller is created, through either constructor.
        /// </summary>
        string programTemplatePath = System.IO.Path.Combine(Core.Application.MuitineApplication.Environment.SystemReportsDirectory, "Mdas");
        string userTemplatePath = System.IO.Path.Combine(Core.Application.MuitineApplication.Environment.UserDirectory, "Templates", "Mdas");
        /// <summary>
        /// Rewritten each time GetTemplateListItems runs.
        /// </summary>
        private bool programSystemReportsExists = false;
        private bool userSystemReportsExists = false;


        public MdasPrintUiModelController() { }

        public MdasPrintUiModelController(Factory factory, NewMdas newMdas) : base(factory, newMdas)
        {

        }
        #region Controls

        /// <summary>
        /// Created in InitializeControls; reading TemplatePrintList before that dereferences a null
        /// field.
        /// </summary>
        Lazy<IUiControl> templatePrintList;
        public IUiControl TemplatePrintList { get { return templatePrintList.Value; } }

        public string ProgramTemplatePath { get { return programTemplatePath; } }
        public string UserTemplatePath { get { return userTemplatePath; } }


        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The factory runs at most once, on first access. The list descriptor shares the
            // controller's dataSource, and a null control is passed on as null.
            templatePrintList = new Lazy<Klevas.Core.Controls.IUiControl>(() =>
            {
                var tplList = GetTemplateListItems();
                var plc = new Customs.Print.ReportTemplatesPrintUiModelListDescriptor(dataSource);
                plc.Initialize(Factory, tplList);
                var control = plc.GetControl();
                if (control == null) return null;

                return control;
            });

        }

        private ReportTemplateItemListCore GetTemplateListItems()
        {
            var tplList = Fendezo.Klevas.FendezoApplication.EnvironmentCore.QueryManager.GetDocumentTemplateItemList();

            programSystemReportsExists = System.IO.Directory.Exists(programTemplatePath);
            userSystemReportsExists = System.IO.Directory.Exists(userTemplatePath);

            // User templates go in before program ones, so the name check below favours them. For
            // example, user a.docx together with program a.docx and b.docx gives user a.docx and
            // program b.docx. Program files are also skipped when a query-manager item has the
            // same file name. The comparison uses file name only and is case-sensitive.
            if (userSystemReportsExists)
                System.IO.Directory.GetFiles(userTemplatePath)
                    .ToList()
                    .ForEach(templatePath => tplList.Add(new ReportTemplateItemCore() { TemplateFile = templatePath }));


            if (programSystemReportsExists)
                System.IO.Directory.GetFiles(programTemplatePath)
                    .ToList()
                    .ForEach(templatePath =>
                    {
                        if (!tplList.Any(it => Path.GetFileName(it.TemplateFile) == Path.GetFileName(templatePath)))
                            tplList.Add(new ReportTemplateItemCore() { TemplateFile = templatePath });
                    });
            return tplList;
        }
        #endregion
    }

    public class MdasPrintUiModelForm : UiModelDataForm
    {

        public MdasPrintUiModelForm(NewMdas document)
        {
            Text = Klevas.Lang.GetString("Printing");
            UiFormStyle = UiFormStyle.Modal;
            CloseOnEscape = true;
            // The controller is created here from the global UI factory, and Initialize binds it
            // after the base initialization.
            Controller = new MdasPrintUiModelController(UiSystem.Instance.Factory, document);
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);

            Initialize(Controller, true);
        }

        /// <summary>
        /// Returns an undocked container of size 0x0, so the commands area takes no space.
        /// </summary>
        protected override IUiContainer GetCommandsContainer()
        {
            var container = Factory.UserInterface.Containers.InputContainer;
            container.UiDockStyle = UiDockStyle.None;
            container.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top;
            container.Size = new System.Drawing.Size(0, 0);



            return container;
        }

        protected override Klevas.Core.Controls.IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new MdasPrintUiModelDescriptor((Controller as MdasPrintUiModelController));
            descriptor.Initialize(Factory);
            return descriptor;
        }

        public override IUiControl GetControl()
        {
            var control = base.GetControl();
            // Keeps the window at least 355x250.
            control.MinimumSize = new System.Drawing.Size(355, 250);
            return control;
        }
    }

    public class AssignRepresentativeUiModelDescriptor : UiModelDescriptor<RepresentativeUiModelController>
    {
        public AssignRepresentativeUiModelDescriptor(RepresentativeUiModelController controller) : base(controller) { }
        public AssignRepresentativeUiModelDescriptor() { }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Edit mode is switched on before the RIN box is added, so the box is added while the
            // controller is editable.
            controller.IsEditMode = true;
            Add(controller.RinTextBox).Add(new UiModelNextLine());
        }

    }
    
    public class CertificatePasswordUiModelDescriptor : UiModelDescriptor<RepresentativeUiModelController>
    {
        public CertificatePasswordUiModelDescriptor(RepresentativeUiModelController controller) : base(controller) { }
        public CertificatePasswordUiModelDescriptor() { }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Edit mode is switched on before the password box is added, as in the RIN descriptor
            // above.
            controller.IsEditMode = true;
            Add(controller.PasswordTextBox,2).Add(new UiModelNextLine());
        }

    }
}
