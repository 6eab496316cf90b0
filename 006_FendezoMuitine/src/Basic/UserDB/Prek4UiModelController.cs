/*
 * Builds and binds the controls of a classification entry form for a code field and a description
 * field. The code field is a masked text box with an F3 handler, and it has a link beside it; the
 * description field is a multiline text box. F3 and the link both run one chooser. It opens a
 * classifier dialog seeded with the current code and, on confirmation, writes the picked code back
 * into the bound data source.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using System;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class Prek4UiModelController : ClassificationUiModelController
    {
        /// <summary>
        /// The fields are assigned only in InitializeControls, so that method must run before any
        /// property below is read. Each control is then created on first access.
        /// </summary>
        private Lazy<UiModelControl> kodasTextBox, descriptionTextBox;
        
        private Lazy<IUiControl> kodasLink;
        public IUiControl KodasLink => kodasLink.Value;
        
        public UiModelControl KodasTextBox => kodasTextBox.Value;
        public UiModelControl DescriptionTextBox => descriptionTextBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // Ident.
            kodasTextBox = new Lazy<UiModelControl>(() => GetModelControl
            (
                "kodas",
                () =>
                {
                    var textBox = Factory.UserInterface.TextBoxes.MaskedTextBox;
                    // The mask has ten digit positions, which match the ten characters kept when a
                    // code is chosen.
                    textBox.Mask = "9999.99.99.99";
                    textBox.IncludeLiteralCharacters = false;
                    textBox.KeyUpped += KpnCodeKeyPressed;

                    return textBox;
                },
                85
            ));

            kodasLink = new Lazy<IUiControl>(() =>
                GetClassificationLink(() =>
                {
                    ChooseKpnCode();
                }));


            // Description.
            descriptionTextBox = new Lazy<UiModelControl>(() => GetMultilineBindingTextBox("pavad", 430));
        }
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            var control = base.GetControlByDataSource(dataSource);
            if (control != null) return control;

            // Names match case-insensitively. The base lookup runs first, so it wins on a shared
            // name, and an unknown name returns null.
            if (dataSource.Equals("pavad", StringComparison.OrdinalIgnoreCase)) control = DescriptionTextBox;
            else if (dataSource.Equals("kodas", StringComparison.OrdinalIgnoreCase)) control = KodasTextBox;

            return control;
        }


        private void ChooseKpnCode()
        {
            var dataSource = this.dataSource as orgaprk4;
            var eventArgs = new DataSourceEventArgs() { SearchText = dataSource.kodas };

            // Only a dialog result of 1 counts as confirmation. Any other result, or a selection
            // that is not a pkodai10, leaves the code unchanged.
            if (UiSystem.ShowDialog(() =>
            {
                var form = new Kpn10UiModelForm(eventArgs);
                form.Initialize(UiSystem.Instance.Factory);
                return form.GetControl() as IUiForm;
            }) == 1)
            {
                if (eventArgs.DataSource is pkodai10 pkodai10)
                {
                    // Keeps the first ten characters of ident. A shorter ident is not padded.
                    dataSource.kodas = pkodai10.ident.SubstringOrEmpty(0, 10);
                    // The value was written straight to the data source, so the binding is
                    // refreshed to show it in the text box.
                    KodasTextBox.UpdateBinding();
                }
            }
        }
        private void KpnCodeKeyPressed(object sender, EventArgs e)
        {
            var eventArgs = e as KeyPressedEventArgs;
            if (eventArgs.KeyPressedChar == "F3") // Atidaro KPN kodĢ. klasifikatoriaus langĢ.
            {
                UiSystem.StartNew(() => ChooseKpnCode());
            }
        }

        public Prek4UiModelController()
        {

        }
        public Prek4UiModelController(Factory factory, ClassificationOrmEntityRow dataSource) : base(factory, dataSource)
        {

        }
    }
}
