/*
 * Builds the edit controls for a classification record: a code box masked as four, two, two and
 * two digits, a link for picking the code, a full-description box and a warning box.
 * InitializeControls registers a factory for each control after the base controls are set up, and
 * each control is built on first access. GetControlByDataSource maps data source names to these
 * controls, but only when the base class returns null. The code can be picked in a dialog from the
 * link or by pressing F3 in the code box. The dialog starts from the current code, and the chosen
 * row's ident is written back to the record and then the box's binding is refreshed.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB
{
    /// <summary>
    /// 
    /// UI valdymui
    /// 
    /// </summary>
    public class PrekUiModelController : Fendezo.Muitine.Basic.Classification.ClassificationUiModelController
    {
        #region UI komponetai
        /// <summary>
        /// Each control is built once, when its property is first read; reading a property before
        /// InitializeControls has run finds a null field.
        /// </summary>
        private Lazy<IUiControl> kodasLink;
        private Lazy<UiModelControl> kodasTextBox;

        private Lazy<UiModelControl> descriptionTextBox;
        private Lazy<UiModelControl> warningTextBox;
        #endregion

        #region GET properties UI komponents
        public IUiControl KodasLink => kodasLink.Value;
        public UiModelControl KodasTextBox => kodasTextBox.Value;

        public UiModelControl DescriptionTextBox => descriptionTextBox.Value;
        public UiModelControl WarningTextBox => warningTextBox.Value;
        #endregion
        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The mask has ten digit positions, the same length ChooseKpnCode cuts a picked ident
            // to.
            kodasTextBox = new Lazy<UiModelControl>(() => GetModelControl("kodas", () =>
            {
                var textBox = Factory.UserInterface.TextBoxes.MaskedTextBox;
                textBox.Mask = "9999.99.99.99";
                textBox.IncludeLiteralCharacters = false;
                textBox.KeyUpped += KpnCodeKeyPressed;
                return textBox;
            }, 85, 0, setMaximumWidth: true, setMaximumHeight: true));
            // The link and the F3 key in the code box both lead to the same dialog in
            // ChooseKpnCode.
            kodasLink = new Lazy<IUiControl>(() => GetClassificationLink(() =>
            {
                ChooseKpnCode();
            }));
            descriptionTextBox = new Lazy<UiModelControl>(() =>
            {
                var pavadfullTextBox = GetBindableControl(dataSource, "FullDescription", () => Factory.UserInterface.TextBoxes.EditBox, new Size(430, 36)) as IUiBindableTextBox;
                pavadfullTextBox.ShowScrollOnOverflow = false;

                var descriptionTextBox = GetControl("FullDescription", Lang.GetString("Caption") + ":", pavadfullTextBox, pavadfullTextBox);
                descriptionTextBox.Width = 430;
                descriptionTextBox.HasCaption = false;
                descriptionTextBox.Height = 36;
                descriptionTextBox.MaxLength = 114;
                descriptionTextBox.IsCaptionInFirstColumn = false;
                return descriptionTextBox;
            });
            warningTextBox = new Lazy<UiModelControl>(() =>
            {
                var warningTextBox = GetBindableControl(dataSource, "LogicWarning", () => Factory.UserInterface.TextBoxes.TextBox, new Size(430, 23));
                var warningControl = GetControl("LogicWarning", Lang.GetString("WarningForLogicControl"), warningTextBox, warningTextBox);
                warningControl.Width = 430;
                warningControl.HasCaption = true;
                warningControl.Height = 23;
                warningControl.IsCaptionInFirstColumn = false;
                return warningControl;
            });
        }

        /// <summary>
        /// Base controls win; only names the base class does not resolve fall through to the checks
        /// below, and any other name returns null.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            var retValue = base.GetControlByDataSource(dataSource);
            if (retValue != null) return retValue;
            // The name "pavadfull" resolves to the description control, which is bound to
            // FullDescription.
            if (dataSource.Equals("pavadfull", StringComparison.OrdinalIgnoreCase)) retValue = DescriptionTextBox;
            else if (dataSource.Equals("kodas", StringComparison.OrdinalIgnoreCase)) retValue = KodasTextBox;
            else if (dataSource.Equals("LogicWarning", StringComparison.OrdinalIgnoreCase)) retValue = WarningTextBox;
            return retValue;
        }
        void ChooseKpnCode()
        {
            // The dialog reads and writes the kodas field of the record behind this controller, so
            // it expects that record to be an orgaprk.
            var current = (dataSource as Organizacijos.orgaprk);
            // The current code is passed as search text so the dialog opens on it.
            var eventArgs = new DataSourceEventArgs(null, default(Rectangle)) { SearchText = current.kodas };
            // A result of 1 counts as confirmation; any other result leaves the record unchanged.
            if (Klevas.Core.Application.UiSystem.ShowDialog(() =>
            {
                var form = new Kpn.Kpn10UiModelForm(eventArgs);
                form.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory);
                return form.GetControl() as IUiForm;
            }) == 1)
            {
                // A selection that is not a pkodai10 row is ignored.
                if (eventArgs.DataSource is Kpn.pkodai10 selected)
                {
                    // At most the first ten characters of the ident are stored, for example
                    // "010121000080" becomes "0101210000".
                    current.kodas = selected.ident.SubstringOrEmpty(0, 10);
                    // The value was set on the record directly, so the bound box is refreshed to
                    // show it.
                    KodasTextBox.UpdateBinding();
                }
            }
        }
        void KpnCodeKeyPressed(object sender, EventArgs e)
        {
            var args = e as KeyPressedEventArgs;
            // Key presses other than F3 do nothing.
            if (args.KeyPressedChar == "F3")
            {
                // The dialog is started through UiSystem.StartNew instead of being opened directly
                // in the key handler.
                Klevas.Core.Application.UiSystem.StartNew(() => ChooseKpnCode());
            }
        }

        #region CTROS
        public PrekUiModelController() { }
        public PrekUiModelController(Factory factory, ClassificationOrmEntityRow dataSource) : base(factory, dataSource) { }
        #endregion

    }
}
