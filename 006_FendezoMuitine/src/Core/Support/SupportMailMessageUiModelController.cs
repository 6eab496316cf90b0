/*
 * Builds the edit controls for a support mail message. InitializeControls first sets up the base
 * controls, then registers one lazy factory for each field. Each public property builds its
 * control the first time it is read and returns that same instance after that. The name, mail,
 * phone and subject fields get single-line text boxes, the body gets a multi-line edit box, and
 * the attachment list gets an edit box set to read-only. The properties can be read only after
 * InitializeControls has run, because until then their fields are null.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Core.Support
{
    /// <summary>
    /// The fields of a support mail: who writes, the subject, the text and the attached files
    /// (shown, not edited).
    /// </summary>
    public class SupportMailMessageUiModelController : MuitineUiModelController<SupportMailMessage>
    {
        /// <summary>
        /// Each field holds its control until first use, so a control nobody reads is never built.
        /// </summary>
        private Lazy<UiModelControl> userNameTextBox;
        private Lazy<UiModelControl> userMailTextBox;
        private Lazy<UiModelControl> userPhoneTextBox;
        private Lazy<UiModelControl> subjectTextBox;
        private Lazy<UiModelControl> bodyTextBox;
        private Lazy<UiModelControl> attachmentsViewBox;

        public SupportMailMessageUiModelController()
        {
        }

        public SupportMailMessageUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }

        public UiModelControl UserNameTextBox => userNameTextBox.Value;

        public UiModelControl UserMailTextBox => userMailTextBox.Value;

        public UiModelControl UserPhoneTextBox => userPhoneTextBox.Value;

        public UiModelControl SubjectTextBox => subjectTextBox.Value;

        public UiModelControl BodyTextBox => bodyTextBox.Value;

        public UiModelControl AttachmentsViewBox => attachmentsViewBox.Value;

        protected override void InitializeControls()
        {
            // The base controls come first; the lazy fields below only record how to build each
            // control.
            base.InitializeControls();
            userNameTextBox = new Lazy<UiModelControl>(() => GetTextBox(nameof(SupportMailMessage.UserName), 300));
            userMailTextBox = new Lazy<UiModelControl>(() => GetTextBox(nameof(SupportMailMessage.UserMail), 300));
            userPhoneTextBox = new Lazy<UiModelControl>(() => GetTextBox(nameof(SupportMailMessage.UserPhone), 150));
            subjectTextBox = new Lazy<UiModelControl>(() => GetTextBox(nameof(SupportMailMessage.Subject), 450));
            bodyTextBox = new Lazy<UiModelControl>(() => GetEditBox(nameof(SupportMailMessage.Body), 450, 200));
            attachmentsViewBox = new Lazy<UiModelControl>(() =>
            {
                var result = GetEditBox(nameof(SupportMailMessage.AttachmentsText), 450, 60);
                // The flag is set inside the factory, so it is already on when any caller first
                // gets the control.
                result.ReadOnly = true;
                return result;
            });
        }
    }
}
