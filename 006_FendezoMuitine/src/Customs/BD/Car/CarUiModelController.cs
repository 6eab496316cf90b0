/*
 * Builds and wires the editing controls for one car goods record: brand and fuel pickers, model,
 * colour, year, body and engine numbers, engine capacity and power, and a generated text output
 * with its template. Each control is held in a Lazy that InitializeControls assigns in a fixed
 * order. Some are forced at once; others are created on first read through the properties or
 * UpdateBindings. Change handlers on the data items call AutoFillAndUpdateBindings, which rebuilds
 * the output from the template while the auto-fill flag is set and then refreshes the bound
 * controls. When the flag is clear, the Lx buttons and the copy button add to the text by hand.
 * Edit mode comes from DataSource.Bd.CanSave and is reapplied in UpdateScreenElements, and Save
 * commits the edited record and reports failures.
 */
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Text;
using Fendezo.Klevas.Core.Application;
using System.Text.RegularExpressions;
using System.Linq;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd.Car
{
    /// <summary>
    /// Controller for the Car data source; the dataSource field used throughout is the record
    /// passed to the second constructor.
    /// </summary>
    public class CarUiModelController : MuitineUiModelController<Fendezo.Muitine.Customs.BD.Goods.Car>
    {
        /// <summary>
        /// Each control sits in a Lazy, and its factory runs on the first .Value read, so any Lazy
        /// must be assigned in InitializeControls before any code path reads it.
        /// </summary>
        private Lazy<IUiBindableControl> goodNoTextBox;
        private Lazy<IUiControl> goodCodeTextBox;
        private Lazy<IUiBindableControl> carTextOutputTextBox;
        private Lazy<IUiControl> clearTextOutputButton;
        private Lazy<IUiControl> copyDataToNameButton;
        private Lazy<UiModelControl> autoFillCaptionCheckBox;
        private Lazy<IUiBindableControl> carTextTemplateTextBox;
        private Lazy<IUiBindableControl> carBrandPicker;
        private Lazy<IUiBindableControl> carBrandDescription;
        private Lazy<IUiBindableControl> modelTextBox;
        private Lazy<IUiBindableControl> colorTextBox;
        private Lazy<IUiBindableControl> yearTextBox;
        private Lazy<IUiControl> checkBodyNoButton;
        private Lazy<IUiBindableControl> bodyNumberTextBox;
        private Lazy<IUiBindableControl> engineNoTextBox;
        private Lazy<IUiBindableControl> capasityOfEngineTextBox;
        private Lazy<IUiBindableControl> powerOfEngineTextBox;
        private Lazy<IUiBindableControl> fuelPicker;
        private Lazy<IUiBindableControl> fuelDescription;
        private Lazy<IUiBindableControl> additionalInfoTextBox;
        private Lazy<IUiControl> bodyNumberCountText;
        private Lazy<IUiControl> engineNoCountText;
        private Lazy<IUiContainer> bodyTextAndCountContainer;
        private Lazy<IUiContainer> bodyWithButtonContainer;
        private Lazy<IUiContainer> engineTextAndCountContainer;
        /// <summary>
        /// Copy buttons for the template tokens [L01] to [L10], assigned in InitializeLxButtons and
        /// enabled only in manual mode by AutoFillCheckBox_ValueChanged.
        /// </summary>
        private Lazy<IUiControl> l1Button;
        private Lazy<IUiControl> l2Button;
        private Lazy<IUiControl> l3Button;
        private Lazy<IUiControl> l4Button;
        private Lazy<IUiControl> l5Button;
        private Lazy<IUiControl> l6Button;
        private Lazy<IUiControl> l7Button;
        private Lazy<IUiControl> l8Button;
        private Lazy<IUiControl> l9Button;
        private Lazy<IUiControl> l10Button;

        /// <summary>
        /// The parameterless constructor leaves factory and data source to the base class;
        /// InitializeControls dereferences dataSource, so a data source must be present before
        /// controls are built.
        /// </summary>
        public CarUiModelController() : base() { }
        public CarUiModelController(Factory factory, Fendezo.Muitine.Customs.BD.Goods.Car dataSource) : base(factory, dataSource) { }

        /// <summary>
        /// The properties below only return the Lazy value, so the first read of one creates its
        /// control.
        /// </summary>
        public IUiControl GoodNoTextBox
        {
            get => goodNoTextBox.Value;
        }
        public IUiControl GoodCodeTextBox
        {
            get => goodCodeTextBox.Value;
        }
        public IUiControl CarTextOutputTextBox
        {
            get => carTextOutputTextBox.Value;
        }
        public IUiControl ClearTextOutputButton
        {
            get => clearTextOutputButton.Value;
        }
        public IUiControl CopyDataToNameButton
        {
            get => copyDataToNameButton.Value;
        }
        public UiModelControl AutoFillCaptionCheckBox
        {
            get => autoFillCaptionCheckBox.Value;
        }
        public IUiControl CarTextTemplateTextBox
        {
            get => carTextTemplateTextBox.Value;
        }
        public IUiControl CarBrandPicker
        {
            get => carBrandPicker.Value;
        }
        public IUiControl CarBrandDescription
        {
            get => carBrandDescription.Value;
        }
        public IUiControl ModelTextBox
        {
            get => modelTextBox.Value;
        }
        public IUiControl ColorTextBox
        {
            get => colorTextBox.Value;
        }
        public IUiControl YearTextBox
        {
            get => yearTextBox.Value;
        }
        public IUiControl CheckBodyNoButton
        {
            get => checkBodyNoButton.Value;
        }
        public IUiControl BodyNumberTextBox
        {
            get => bodyNumberTextBox.Value;
        }
        public IUiControl EngineNoTextBox
        {
            get => engineNoTextBox.Value;
        }
        public IUiControl CapasityOfEngineTextBox
        {
            get => capasityOfEngineTextBox.Value;
        }
        public IUiControl PowerOfEngineTextBox
        {
            get => powerOfEngineTextBox.Value;
        }
        public IUiControl FuelPicker
        {
            get => fuelPicker.Value;
        }
        public IUiControl FuelDescription
        {
            get => fuelDescription.Value;
        }
        public IUiControl AdditionalInfoTextBox
        {
            get => additionalInfoTextBox.Value;
        }
        public IUiControl BodyNumberCountText
        {
            get => bodyNumberCountText.Value;
        }
        public IUiControl EngineNoCountText
        {
            get => engineNoCountText.Value;
        }
        public IUiContainer BodyTextAndCount
        {
            get => bodyTextAndCountContainer.Value;
        }
        public IUiContainer BodyWithButtonContainer
        {
            get => bodyWithButtonContainer.Value;
        }
        public IUiContainer EngineTextAndCount
        {
            get => engineTextAndCountContainer.Value;
        }

        /// <summary>
        /// Reading any Lx property forces creation of that button.
        /// </summary>
        public IUiControl L1Button { get => l1Button.Value; }
        public IUiControl L2Button { get => l2Button.Value; }
        public IUiControl L3Button { get => l3Button.Value; }
        public IUiControl L4Button { get => l4Button.Value; }
        public IUiControl L5Button { get => l5Button.Value; }
        public IUiControl L6Button { get => l6Button.Value; }
        public IUiControl L7Button { get => l7Button.Value; }
        public IUiControl L8Button { get => l8Button.Value; }
        public IUiControl L9Button { get => l9Button.Value; }
        public IUiControl L10Button { get => l10Button.Value; }
        /// <summary>
        /// Assigns every Lazy, subscribes change handlers on the data items and then runs the
        /// auto-fill handler once, so the order of the assignments below matters.
        /// </summary>
        protected override void InitializeControls()
        {
            // Base initialization runs first so that dataSource and Factory are usable by the
            // factories below.
            base.InitializeControls();
            {
                // A null DataSource or Bd makes the chain yield null, which ?? turns into false,
                // so the form opens read-only.
                this.IsEditMode = DataSource?.Bd?.CanSave ?? false;

                // Reading .Value on the next line runs the factory at once, so this box is created
                // here rather than lazily, and it is kept disabled.
                goodNoTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Good.D321, width: 40));//Special for this UI Controller
                goodNoTextBox.Value.Enabled = false;

                // GetTextBox returns a wrapper; the Lazy keeps only the control from GetControl,
                // which is then disabled at once.
                goodCodeTextBox = new Lazy<IUiControl>(() => {
                    var result = GetTextBox("FullGoodCode", ucWidth: 95, isValueLabel: true, makeNotEditable: true);
                    return result.GetControl();
                });
                goodCodeTextBox.Value.Enabled = false;

                carTextOutputTextBox = new Lazy<IUiBindableControl>(
                        () => 
            {
                var cvc = GetDocumentEditBox(dataSource.CarTextOutput, width: 450, height: 46);
                //Special for this UI Controller                               
                cvc.TabStop = false;
                clearTextOutputButton.Value.TabStop = false;
                copyDataToNameButton.Value.TabStop = false;
                carTextTemplateTextBox.Value.TabStop = false;

                this.CarBrandPicker.Focus();
                
                return cvc;}
                    );

                // Clicking clears the output text; AutoFillCheckBox_ValueChanged enables it only
                // when auto-fill is off and the record can be saved.
                clearTextOutputButton = new Lazy<IUiControl>(
                    () => GetPictureButton(
                        Lang.GetString("ClearGoodName"), 
                        BitmapResources.DeleteSmall, 
                        () => ClearTxtOutput(),                        
                        size: new Size(20, 20)));

                // Rebuilds the whole output from the template on demand, the same step auto-fill
                // performs on every change.
                copyDataToNameButton = new Lazy<IUiControl>(
                    () => GetPictureButton(
                        Lang.GetString("CopyDataToGoodName"), 
                        BitmapResources.codata, 
                        () => CopyDataToName(), 
                        size: new Size(20, 20)));

                // Lx buttons must exist as Lazy fields before AutoFillCheckBox_ValueChanged reads
                // L1Button through L10Button.
                InitializeLxButtons();

                // The checkbox is forced on the next line so the ValueChanged handler can be
                // attached; its inner control is kept out of the tab order.
                autoFillCaptionCheckBox = new Lazy<UiModelControl>(() => { var tmp = GetModelControlEx("AutoCompleteGoodNameWithThisData", () => GetDocumentCheckBox(dataSource.AutoFillCaption)); tmp.Control.TabStop = false; return tmp; });
                autoFillCaptionCheckBox.Value.ValueChanged += AutoFillCheckBox_ValueChanged;

                carTextTemplateTextBox = new Lazy<IUiBindableControl>(
                    () => GetDocumentEditBox(dataSource.CarTextTemplate, width: 450, height:40));
                // Leaving the template box regenerates the output, so template edits take effect
                // without a separate change handler on CarTextTemplate.
                carTextTemplateTextBox.Value.Leave += (object obj, EventArgs e) => AutoFillAndUpdateBindings();

                carBrandPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.CarBrandRecord));
                // Handlers are attached to data items, not controls, so a value changed from
                // anywhere on the record also triggers the refresh.
                dataSource.CarBrandRecord.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                carBrandDescription = new Lazy<IUiBindableControl>(
                    () => GetDocumentTextBox( dataSource.CarBrandRecord.CarBrandDescription,width:318));
                carBrandDescription.Value.Enabled = false;

                // PrPap_K01 is set to validate every time and stay in validation mode. Its
                // ValueChanged schedules UpdateBindings through UiSystem.StartNew instead of
                // calling it inline.
                dataSource.PrPap_K01.AlwaysPerformValidation = true;
                dataSource.PrPap_K01.IsValidationMode = true;
                dataSource.PrPap_K01.ValueChanged += (object sender, EventArgs e) => Fendezo.Klevas.Core.Application.UiSystem.StartNew(() => UpdateBindings());

                modelTextBox = new Lazy<IUiBindableControl>(
                        () => GetDocumentTextBox(dataSource.ModelOfCar, width: 365));
                dataSource.ModelOfCar.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                colorTextBox = new Lazy<IUiBindableControl>(
                        () => GetDocumentTextBox(dataSource.Colour, width:365));
                dataSource.Colour.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                yearTextBox = new Lazy<IUiBindableControl>(
                        () => GetDocumentIntegerTextBox(dataSource.YearOfProduction, width: 50));
                // The refresh for the year box is attached to PrPap_N01, not to YearOfProduction;
                // the capacity and power boxes below follow the same pattern with PrPap_N02 and
                // PrPap_N03.
                dataSource.PrPap_N01.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                // Setting Size, MinimumSize and MaximumSize to the same 50 by 20 pins the button
                // to that size, whatever width GetDocumentButton applied.
                checkBodyNoButton = new Lazy<IUiControl>(
                    () => GetDocumentButton(Lang.GetString("Check"), () => CheckBody(), width: 0));
                checkBodyNoButton.Value.Size = new System.Drawing.Size(50, 20);
                checkBodyNoButton.Value.MinimumSize = new System.Drawing.Size(50, 20);
                checkBodyNoButton.Value.MaximumSize = new System.Drawing.Size(50, 20);
                checkBodyNoButton.Value.TabStop = false;

                bodyNumberTextBox = new Lazy<IUiBindableControl>(
                        () => GetDocumentTextBox(dataSource.BodyNumber, width: 300));
                dataSource.BodyNumber.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                engineNoTextBox = new Lazy<IUiBindableControl>(
                        () => GetDocumentTextBox(dataSource.EngineNumber, width: 300));
                dataSource.EngineNumber.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                // Each label's initial text comes from BodyTextCount or EngineTextCount, which
                // read the text box, so creating the label also creates its text box.
                bodyNumberCountText = new Lazy<IUiControl>(() => { return GetLabelControl(BodyTextCount(), font_size: 7, foreColor: Color.ForestGreen,makeEmbedded:false);});
                engineNoCountText = new Lazy<IUiControl>(() => { return GetLabelControl(EngineTextCount(), font_size: 7, foreColor: Color.ForestGreen, makeEmbedded: false); });

                // Post queues the counter update on the UI context instead of running it inside
                // the key handler, so the count is taken after the key event has been handled.
                bodyNumberTextBox.Value.KeyPressed += (obj, e) => UiSystem.Context.Post((p) => bodyNumberCountText.Value.Text = BodyTextCount(), null);
                engineNoTextBox.Value.KeyPressed += (obj, e) => UiSystem.Context.Post((p) => engineNoCountText.Value.Text= EngineTextCount(), null);


                capasityOfEngineTextBox = new Lazy<IUiBindableControl>(
                        () => GetDocumentIntegerTextBox(dataSource.CapacityOfEngine, width: 50));
                dataSource.PrPap_N02.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();
                

                powerOfEngineTextBox = new Lazy<IUiBindableControl>(
                        () => GetDocumentIntegerTextBox(dataSource.PowerOfEngine, width: 50));
                dataSource.PrPap_N03.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                fuelPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.FuelRecord));
                dataSource.FuelRecord.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                fuelDescription = new Lazy<IUiBindableControl>(
                    () => GetDocumentTextBox(dataSource.FuelRecord.FuelDescription, width: 318));
                fuelDescription.Value.Enabled = false;

                // Same validation and deferred refresh setup as PrPap_K01, here for the fuel side.
                dataSource.PrPap_K02.AlwaysPerformValidation = true;
                dataSource.PrPap_K02.IsValidationMode = true;
                dataSource.PrPap_K02.ValueChanged += (object sender, EventArgs e) => Fendezo.Klevas.Core.Application.UiSystem.StartNew(() => UpdateBindings());

                additionalInfoTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Description, width: 365));
                dataSource.Description.ValueChangedBeforeValidation += (obj, e) => AutoFillAndUpdateBindings();

                // Runs the auto-fill handler path once at the end, after every Lazy that it and
                // UpdateBindings read has been assigned. This sets initial enabled states and
                // builds the output box through UpdateBindings. Moving it earlier would read
                // unassigned fields.
                autoFillCaptionCheckBox.Value.OnValueChange();

                // Holds the body number box at cell (0,0) and its character counter at (1,0). It
                // is anchored top-left with no docking and starts at size 0,0.
                bodyTextAndCountContainer = new Lazy<IUiContainer>(
                    () => {
                        var result =
                            Factory.UserInterface.Containers.InputContainer;
                        result.UiDockStyle = Klevas.Core.Controls.UiDockStyle.None;
                        result.UiAnchorStyle = Klevas.Core.Controls.UiAnchorStyle.Top | Klevas.Core.Controls.UiAnchorStyle.Left;

                        result.Size = new System.Drawing.Size(0, 0);
                        result.Initialize(1, 2);
                        result.Set(BodyNumberTextBox, 0, 0);
                        result.Set(BodyNumberCountText, 1, 0);


                        result.AutoScroll = false;                       
                        return result;
                    }
                    );
                // Pairs the body number caption label with the fixed-size Check button, using the
                // same layout settings as the other containers.
                bodyWithButtonContainer = new Lazy<IUiContainer>(
                    () => {
                        var result =
                            Factory.UserInterface.Containers.InputContainer;
                        result.UiDockStyle = Klevas.Core.Controls.UiDockStyle.None;
                        result.UiAnchorStyle = Klevas.Core.Controls.UiAnchorStyle.Top | Klevas.Core.Controls.UiAnchorStyle.Left;

                        result.Size = new System.Drawing.Size(0, 0);
                        result.Initialize(1, 2);
                        result.Set(GetLabelControl(Lang.GetString("BodyNo_")), 0, 0);
                        result.Set(CheckBodyNoButton, 1, 0);
                        result.AutoScroll = false;
                        return result;
                    }
                    );
                // Same layout as the body container, holding the engine number box and its
                // counter.
                engineTextAndCountContainer = new Lazy<IUiContainer>(
                    () => {
                        var result =
                            Factory.UserInterface.Containers.InputContainer;
                        result.UiDockStyle = Klevas.Core.Controls.UiDockStyle.None;
                        result.UiAnchorStyle = Klevas.Core.Controls.UiAnchorStyle.Top | Klevas.Core.Controls.UiAnchorStyle.Left;

                        result.Size = new System.Drawing.Size(0, 0);
                        result.Initialize(1, 2);
                        result.Set(EngineNoTextBox, 0, 0);
                        result.Set(EngineNoCountText, 1, 0);


                        result.AutoScroll = false;
                        return result;
                    }
                    );
            }
        }

        /// <summary>
        /// Maps each number to the data item whose value replaces [Lnn]. Year, capacity and power
        /// are integer items, so they go through the bindObjectInt parameter.
        /// </summary>
        private void InitializeLxButtons()
        {
            l1Button = new Lazy<IUiControl>(()=> GetCopyRowButton(1, dataSource.CarBrandRecord.CarBrandDescription));

            l2Button = new Lazy<IUiControl>(() => GetCopyRowButton(2, dataSource.ModelOfCar));

            l3Button = new Lazy<IUiControl>(() => GetCopyRowButton(3, dataSource.Colour));

            l4Button = new Lazy<IUiControl>(() => GetCopyRowButton(4, bindObjectInt:dataSource.YearOfProduction));

            l5Button = new Lazy<IUiControl>(() => GetCopyRowButton(5, dataSource.BodyNumber));

            l6Button = new Lazy<IUiControl>(() => GetCopyRowButton(6, dataSource.EngineNumber));

            l7Button = new Lazy<IUiControl>(() => GetCopyRowButton(7, bindObjectInt: dataSource.CapacityOfEngine));

            l8Button = new Lazy<IUiControl>(() => GetCopyRowButton(8, bindObjectInt: dataSource.PowerOfEngine));

            l9Button = new Lazy<IUiControl>(() => GetCopyRowButton(9, dataSource.FuelRecord.FuelDescription));

            l10Button = new Lazy<IUiControl>(() => GetCopyRowButton(10, dataSource.Description));
        }

        /// <summary>
        /// Counts characters in the body number box with LINQ Count over the string; "WVW123" gives
        /// 6, which is passed to the Symbols_ format string.
        /// </summary>
        private string BodyTextCount()
        {
            return Lang.GetString("Symbols_", bodyNumberTextBox.Value.Text.Count());
        }
        private string EngineTextCount()
        {
            return Lang.GetString("Symbols_", engineNoTextBox.Value.Text.Count());
        }

        /// <summary>
        /// Manual controls are enabled only when auto-fill is off and the record is editable. For
        /// example, with auto-fill off and CanSave true the buttons are enabled; if either
        /// condition changes, they are disabled. The template box follows the auto-fill flag alone.
        /// </summary>
        private void AutoFillCheckBox_ValueChanged(object sender)
        {
            bool editMode = !dataSource.AutoFillCaption.Value && IsEditMode;

            CarTextTemplateTextBox.Enabled = dataSource.AutoFillCaption.Value;
            ClearTextOutputButton.Enabled = editMode;
            CopyDataToNameButton.Enabled = editMode;

            // Refreshing here also regenerates the output when auto-fill has just been turned on.
            AutoFillAndUpdateBindings();
            // Reading L1Button forces its Lazy, so this check creates the button; the nine
            // assignments below then create the others.
            if (L1Button != null)
            {
                L1Button.Enabled = editMode;
                L2Button.Enabled = editMode;
                L3Button.Enabled = editMode;
                L4Button.Enabled = editMode;
                L5Button.Enabled = editMode;
                L6Button.Enabled = editMode;
                L7Button.Enabled = editMode;
                L8Button.Enabled = editMode;
                L9Button.Enabled = editMode;
                L10Button.Enabled = editMode;
            }
        }

        /// <summary>
        /// Central change handler: the template is pushed into CarTextOutput only while
        /// AutoFillCaption is set, but bindings are refreshed in both modes.
        /// </summary>
        private void AutoFillAndUpdateBindings()
        {
            if (dataSource.AutoFillCaption.Value)
                dataSource.PushTemplateToTextOutput();
            UpdateBindings();
        }

        /// <summary>
        /// Flags both description items as changed, then refreshes the output and the two
        /// description boxes. The first call creates the output box and the controls its factory
        /// reads.
        /// </summary>
        private void UpdateBindings()
        {
            dataSource.CarBrandRecord.CarBrandDescription.IsChanged = true;
            dataSource.FuelRecord.FuelDescription.IsChanged = true;

            carTextOutputTextBox.Value.UpdateBinding();
            carBrandDescription.Value.UpdateBinding();
            fuelDescription.Value.UpdateBinding();
        }

        /// <summary>
        /// Passes the current body number unchanged to Bd.ShowRegitraForm; no check on empty or
        /// malformed input happens here.
        /// </summary>
        private void CheckBody()
        {
            dataSource.Bd.ShowRegitraForm(dataSource.BodyNumber.Value);
        }

        /// <summary>
        /// Empties the output and refreshes. It runs only from its button, which is disabled while
        /// auto-fill could overwrite the result.
        /// </summary>
        private void ClearTxtOutput()
        {
            dataSource.CarTextOutput.Value = "";
            UpdateBindings();
        }
        private void CopyDataToName()
        {
            dataSource.PushTemplateToTextOutput();
            UpdateBindings();
        }

        /// <summary>
        /// Builds a 20 by 20 button that appends one template segment to CarTextOutput. It is kept
        /// out of the tab order. Exactly one of the two bind parameters is expected per button.
        /// </summary>
        private IUiControl GetCopyRowButton(int templateNo, DocumentItemBase<string> bindObjectString = null, DocumentItemBase<int> bindObjectInt = null)
        {
            var result = GetPictureButton(Lang.GetString("CopyDataToGoodName_",templateNo), BitmapResources.codata,
                () =>
                {
                    // In auto-fill mode the output is fully regenerated elsewhere, so manual
                    // appends are ignored.
                    if (dataSource.AutoFillCaption)
                    {
                        return;
                    }

                    // The template is split on commas, and the first piece holding this button's
                    // token is used; number 3 gives "[L03]". With no match or no template, templ
                    // is empty and nothing is appended.
                    var templ = dataSource.CarTextTemplate?.Value?.Split(',').FirstOrDefault(it => it.Contains($"[L{templateNo:00}]")) ?? "";
                    if (!string.IsNullOrEmpty(templ))
                    { 
                        
                        // For integer items the text comes from calling ToString on the item
                        // itself, not from reading its Value.
                        var v = (bindObjectString != null? bindObjectString.Value : bindObjectInt.ToString());
                        var tmp = templ.Replace($"[L{templateNo:00}]", v);
                        // Removes any other [Ldd] tokens left in the piece. With template "Brand
                        // [L01],Model [L02] [L03]" and number 2 set to "Golf", the piece becomes
                        // "Model Golf " after stripping "[L03]".
                        Regex rx = new Regex(@"\[L\d\d\]",RegexOptions.Multiline);
                        tmp = rx.Replace(tmp,"");
    
                        // A separator goes in front only when the output already has text, so
                        // output "VW" plus the piece above gives "VW, Model Golf ".
                        if (!dataSource.CarTextOutput.IsEmpty())
                            tmp = ", " + tmp;
                        dataSource.CarTextOutput.Value += tmp;
                    }
                    // Runs whether or not anything was appended, so a click always refreshes the
                    // bound controls.
                    UpdateBindings();
                }, new Size(20,20));
            result.TabStop = false;
            return result;
        }

        /// <summary>
        /// Recomputes edit mode from Bd.CanSave and applies it to the data entry controls and
        /// containers. The copy and Lx buttons are not in this list; their Enabled state comes from
        /// AutoFillCheckBox_ValueChanged.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            {
                this.IsEditMode = DataSource?.Bd?.CanSave ?? false;

                CarTextOutputTextBox.IsEditMode = IsEditMode;
                ClearTextOutputButton.IsEditMode = IsEditMode;
                CarBrandPicker.IsEditMode = IsEditMode;
                ModelTextBox.IsEditMode = IsEditMode;
                ColorTextBox.IsEditMode = IsEditMode;
                YearTextBox.IsEditMode = IsEditMode;
                BodyTextAndCount.IsEditMode = IsEditMode;
                EngineTextAndCount.IsEditMode = IsEditMode;
                CapasityOfEngineTextBox.IsEditMode = IsEditMode;
                PowerOfEngineTextBox.IsEditMode = IsEditMode;
                FuelPicker.IsEditMode = IsEditMode;
                AdditionalInfoTextBox.IsEditMode = IsEditMode;
            }
        }
        /// <summary>
        /// Commits the pending edits of the original data source, then runs the after-save hook and
        /// raises the save event, in that order; nothing here is awaited besides an
        /// already-completed task.
        /// </summary>
        public override async Task Save()
        {
            IsSaveActionSuccess = true;
            try
            {
                await Task.CompletedTask;
                IsSaveActionSuccess = true;

                ClearExceptions();

                // If CommitEdit throws, AfterSave and PerformSaveEvent are skipped and a catch
                // clause below runs.
                OriginalDataSource.CommitEdit();

                AfterSave();

                PerformSaveEvent();
            }
            catch (OrmIntegrityException ex)
            {
                UiExceptionBox.Show(ex);
                IsSaveActionSuccess = false;
            }
            catch (Fendezo.Klevas.Core.Orm.OrmErrorHandlerException ex)
            {
                IsSaveActionSuccess = false;
                throw ex;
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
                IsSaveActionSuccess = false;
            }
            finally
            {
                ShowExceptions();
            }
        }
    }
}
