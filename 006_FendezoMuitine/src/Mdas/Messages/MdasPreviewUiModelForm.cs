/*
 * Shows a modeless form that previews a declaration row. The caption carries the row's reference
 * number, and a single fill-docked panel holds the controller's base info container. The form
 * casts its controller to MdasPreviewUiModelController to restore and save splitter distances and
 * to handle temporary files. On Close it saves the splitter distances, clears the document body
 * preview and arranges for the controller's temporary files to be deleted in the background once
 * the underlying form has closed.
 */
namespace Fendezo.Muitine.Mdas.Messages
{
    using System.IO;
    using System.Windows.Forms;
    using System.Net.Http;
    using Fendezo.Klevas;
    using Fendezo.Klevas.Core;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Orm;
    using Fendezo.Muitine.Core;
    using Fendezo.Muitine.Core.Application;
	using Mdas;
    using Resources;

    /// <summary>
    /// Deklaracijos duomenys
    /// </summary>
    public class MdasPreviewUiModelForm : UiModelDataForm
    {
        protected MdasPreviewUiModelController controller => Controller as MdasPreviewUiModelController;

        protected override string GetCaption()
        {
            // When the bound row is not a TraderLog, null included, the caption is the localized
            // text with no number.
            if (!(Controller.OrmDataRow is TraderLog mdasm)) return Lang.GetString("DeklaracijosDuomenys");

            var MrnNumber = string.Empty;

            // clrnnum wins whenever it has non-blank content; otherwise the trimmed cmrnnum is
            // used.
            if (!string.IsNullOrWhiteSpace(mdasm.clrnnum))
                MrnNumber = mdasm.clrnnum.Trim();
            else
                MrnNumber = mdasm.cmrnnum.Trim();

            // For example, clrnnum " 21LT " yields "<localized text> - 21LT".
            return $"{Lang.GetString("DeklaracijosDuomenys")} - {MrnNumber}";
        }

        public MdasPreviewUiModelForm()
        {
            UiFormStyle = UiFormStyle.Modeless;
            Text = Lang.GetString("DeklaracijosDuomenys");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var ctrl = new MdasPreviewUiModelController(factory, (IOrmDataRow)dataSource);
            return ctrl;
        }

        public MdasPreviewUiModelForm(MdasPreviewUiModelController controllers) : this()
        {
            Controller = controllers;
        }

        protected override IUiContainer GetDataContainer()
        {
            var ctrPanel = Factory.UserInterface.Containers.Panel;
            ctrPanel.MustCreateDockedControls = false;
            ctrPanel.AddControl(((MdasPreviewUiModelController)Controller).BaseInfoContainer);

            ctrPanel.AutoSize = false;
            ctrPanel.SizeChanged += OnResize;
            ctrPanel.UiDockStyle = UiDockStyle.Fill;

            ctrPanel.Initialize();
            // Splitter distances are restored after Initialize, and restored again in OnFormLoad.
            controller.LoadSplitterDistances();
            
            return ctrPanel;
        }

        private void OnResize(object sender, System.EventArgs e)
        {
        }

        public override void OnFormLoad()
        {
            try
            {
                // ResumeDrawing sits in finally so drawing resumes even if the base load throws.
                UiForm.SuspendDrawing();
                base.OnFormLoad();
                CloseOnEscape = true;
                controller.LoadSplitterDistances();
            }
            finally
            {
                UiForm.ResumeDrawing();
            }
        }

        public override void OnFormClosed(object sender, System.EventArgs args)
        {
            base.OnFormClosed(sender, args);
        }

        public override void Close()
        {
            // Splitter distances are saved before base.Close runs.
            controller.SaveSplitterDistances();
            DeleteTemporaryFiles();
            base.Close();
        }

        private void DeleteTemporaryFiles()
        {            
            (Controller as MdasPreviewUiModelController).DocumentBodyPreview.Clear();
            // The file list is taken now, so the Closed handler works from this snapshot.
            var filesToDelete = (Controller as MdasPreviewUiModelController).GetTemporaryFiles();
            // Deletion waits for UiForm.Closed and then runs on the TaskManager.
            UiForm.Closed += (sender, e) =>
            {
                Fendezo.Muitine.Core.Application.MuitineApplication.Environment.TaskManager.StartNew(() =>
                {
                    for (int i = 0; i < filesToDelete.Count; ++i)
                    {
                        try
                        {
                            if (File.Exists(filesToDelete[i]))
                                File.Delete(filesToDelete[i]);

                            // After each file, its folder is deleted without recursion, so a
                            // folder that still holds files is left in place and the empty catch
                            // absorbs the error.
                            if (Directory.Exists(Path.GetDirectoryName(filesToDelete[i])))
                                Directory.Delete(Path.GetDirectoryName(filesToDelete[i]));
                        }
                        catch { }
                    }
                });
            };
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            return null;
        }

        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;

            return form;
        }
    }
}
