/*
 * Drives a form for the D44 additional-information block of a goods item, built around a radio
 * choice whose number, joined to the document type code (EK, IM, TR or ST), is looked up in the
 * item's D44Articles dictionary. InitializeControls picks the starting choice from the stored
 * D44PI article code, loads the saved texts and shows the matching sub-form. Each change of the
 * choice rewrites D44PI, restores or clears the four D44 texts and swaps the sub-form shown in one
 * wrapper panel. On Save, BeforeSave turns the chosen article's description and the entered texts
 * into the D441 to D444 lines, keeps the entered texts in the first AdditionalInformation entry,
 * and clears each PI flag whose text is empty, before the base save runs.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Fendezo.Muitine.Customs.Bd.D44AdditionalInfo
{
    public class D44UiModelController : MuitineUiModelController<BDGood>
    {
        /// <summary>
        /// Every control below is wrapped in Lazy, so a sub-form and its own controller are built
        /// only when UpdateContainerWrapper first shows it.
        /// </summary>
        private Lazy<IUiControl> d44RadioButton;
        /// <summary>
        /// Radio value that, appended to the document type code, forms keys into D44Articles that
        /// are matched against values such as "IM8" or "EK4"; it is set from the matching article's
        /// Id.
        /// </summary>
        private DocumentItem<int> currentSelection;
        private Lazy<IUiControl> ek224413;
        private Lazy<IUiControl> ek224416;
        private Lazy<IUiControl> ek224417;
        private Lazy<IUiControl> ek224418;
        private Lazy<IUiControl> im274917;
        private Lazy<IUiControl> im274919;
        private Lazy<IUiControl> imPrekGavPVM;
        private Lazy<IUiControl> tr304411;
        private Lazy<IUiContainer> containerWrapperControl;
        /// <summary>
        /// Choice in effect once loading ends; returning to it brings back the saved texts instead
        /// of clearing them.
        /// </summary>
        private int startingSelection = 1;

        public D44UiModelController()
        {
        }

        internal string GetFormCaption()
        {
            return Lang.GetString("D44AdditionalInfo");
        }

        public D44UiModelController(Factory factory, BDGood dataSource) : base(factory, dataSource)
        {

        }

        public DocumentItem<int> CurrentSelection { get => currentSelection; set => currentSelection = value; }
        public IUiControl D44RadioButton => d44RadioButton.Value;
        public IUiControl Ek224413 => ek224413.Value;
        public IUiControl Ek224416 => ek224416.Value;
        public IUiControl Ek224417 => ek224417.Value;
        public IUiControl Ek224418 => ek224418.Value;
        public IUiControl Im274917 => im274917.Value;
        public IUiControl Im274919 => im274919.Value;
        public IUiControl ImPrekGavPVM => imPrekGavPVM.Value;
        public IUiControl Tr304411 => tr304411.Value;
        public IUiContainer ContainerWrapperControl => containerWrapperControl.Value;

        protected override void InitializeControls()
        {
            // The selection item is created before the base initialisation and before the radio
            // button that binds to it.
            currentSelection = new DocumentItem<int>(dataSource, "");
            base.InitializeControls();
            // The caption list depends on the document type, so the radio button offers a
            // different set of choices for EK, IM, TR and ST documents.
            d44RadioButton = new Lazy<IUiControl>(() => GetDocumentRadioButton(CurrentSelection, GetRadioSelectionList(dataSource)) as IUiOptionControl);
            // Each sub-form gets its own AdditionalD44UiModelController in edit mode over the same
            // goods item.
            ek224413 = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44EK224413UiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            ek224416 = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44EK224416UiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            ek224417 = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44EK224417UiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            ek224418 = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44EK224418UiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            im274917 = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44IM274917UiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            im274919 = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44IM274919UiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            imPrekGavPVM = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44IMPrekGavPVMUiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            tr304411 = new Lazy<IUiControl>(() => GetControlByDescriptor(new D44TR304411UiModelDescriptor(new AdditionalD44UiModelController(Factory, dataSource) { IsEditMode = true })));
            containerWrapperControl = new Lazy<IUiContainer>(() =>
            {
                // Single panel that holds at most one sub-form at a time; UpdateContainerWrapper
                // removes the old one before adding the next.
                var containerWrapperControl = Factory.UserInterface.Containers.Panel;
                containerWrapperControl.UiDockStyle = UiDockStyle.Fill;
                containerWrapperControl.AutoSize = true;
                return containerWrapperControl;
            }
            );

            // The starting value is set before ValueChanged is subscribed, so this first
            // assignment does not run SelectionChanged and does not clear the loaded texts.
            SetCurrentSelectionValue();
            DataSourceToProperties();
            UpdateContainerWrapper();
            currentSelection.ValueChanged += SelectionChanged;
            // Recorded after the selection is set, so it holds the article Id found for D44PI, or
            // 1 when none matched.
            startingSelection = currentSelection.Value;
        }
                
        /// <summary>
        /// Initialises the descriptor with the factory, takes its control and makes it fill and
        /// size to the wrapper panel.
        /// </summary>
        private IUiControl GetControlByDescriptor(IUiModelDescriptor descriptor)
        {
            descriptor.Initialize(Factory);
            var result = descriptor.GetControl();
            result.UiDockStyle = UiDockStyle.Fill;
            result.AutoSize = true;
            return result;
        }

        private void SetCurrentSelectionValue()
        {
            var bdType = dataSource.Document.Header.D001.Value;
            // Finds the article for this document type whose non-empty Article code equals the
            // stored D44PI; FirstOrDefault on the dictionary yields a default pair with a null
            // Value when nothing matches.
            var d44Article = dataSource.D44Articles.FirstOrDefault(item => item.Value.BdType == bdType && !string.IsNullOrEmpty(item.Value.Article) && item.Value.Article == dataSource.D44.D44PI.Value).Value;
            // With no match, for example an empty D44PI, the selection falls back to 1.
            currentSelection.Value = d44Article == null ? 1 : d44Article.Id;
        }

        private void SelectionChanged(object sender, EventArgs e)
        {
            var bdType = dataSource.Document.Header.D001.Value;
            // A choice with no article for this type, such as an out-of-range number, leaves D44PI
            // empty.
            dataSource.D44.D44PI.Value = dataSource.D44Articles.ContainsKey(bdType + currentSelection) ? dataSource.D44Articles[bdType + currentSelection].Article : "";
            // Going back to the starting choice reloads the saved texts from
            // AdditionalInformation; any other choice starts from four empty texts.
            if ((int)currentSelection == startingSelection) DataSourceToProperties(); else ClearDTextValues();
            UpdateContainerWrapper();
        }

        
        /// <summary>
        /// Caption order sets the radio values; a document type other than the four listed gets an
        /// empty list and so no choices.
        /// </summary>
        private string[] GetRadioSelectionList(BDGood dataSource)
        {
            var docType = dataSource.Document.Header.D001.Value;
            if (docType == "EK")
            {
                return new string[] {
                    Lang.GetString("D44AdditionalInfoLineIsNotUsed"),
                    Lang.GetString("D44EKSupaprastintasLeidimas"),
                    Lang.GetString("D44EKSupaprastintasEksportas1"),
                    Lang.GetString("D44SupaprastintasEksportas2"),
                    Lang.GetString("D44ReglamentasEEB"),
                    Lang.GetString("D44RETEXP"),
                    Lang.GetString("D44EKMuitinesSandeliPriziurintiIstaiga"),
                    Lang.GetString("D44EKKontrolinioEgzempliorioT5Numeris"),
                    Lang.GetString("D44OtherAdditionalInfo", 8),
                    Lang.GetString("D44PagalNurodymaIforminusNeuzpildytaBlanka"),
                };
            }
            else if (docType == "IM")
            {
                return new string[] {
                    Lang.GetString("D44AdditionalInfoLineIsNotUsed"),
                    Lang.GetString("D44SupaprastintasLeidimas"),
                    Lang.GetString("D44ImportuojamosTinkamumaSkraidytiTurinciosPrekes"),
                    Lang.GetString("D44LPSPrekes"),
                    Lang.GetString("D44PrekybosPilitikaLPSPrekes"),
                    Lang.GetString("D44LPDPrekes"),
                    Lang.GetString("D44LIPrekes"),
                    Lang.GetString("D44ESNaresKodas"),
                    Lang.GetString("D44MuitinesSandeliPriziurintiIstaiga"),
                    Lang.GetString("D44KontrolinioEgzemplioriausT5Numeris"),
                    Lang.GetString("D44OtherAdditionalInfo", 10),
                };
            }
            else if (docType == "TR")
            {
                return new string[] {
                    Lang.GetString("D44AdditionalInfoLineIsNotUsed"),
                    Lang.GetString("D44IsvezimuiTaikomiMokesciaiArApribojimai"),
                    Lang.GetString("D44LeistaNenustatytiMarsruto"),
                    Lang.GetString("D44OtherAdditionalInfo", 3),
                };
            }
            else if (docType == "ST")
            {
                return new string[] {
                    Lang.GetString("D44AdditionalInfoLineIsNotUsed"),
                    Lang.GetString("D44STNPackage"),
                    Lang.GetString("D44OtherAdditionalInfo", 2),
                };
            }
            else return new string[0];
        }

        /// <summary>
        /// Empties the four edited texts the form works on; the stored AdditionalInformation entry
        /// is left as it is.
        /// </summary>
        private void ClearDTextValues()
        {
            dataSource.D441Text.Value = "";
            dataSource.D442Text.Value = "";
            dataSource.D443Text.Value = "";
            dataSource.D444Text.Value = "";
        }

        /// <summary>
        /// Copies the texts of the first AdditionalInformation entry into the edited texts; with no
        /// entry the current texts stay unchanged.
        /// </summary>
        private void DataSourceToProperties()
        {
            if (dataSource.D44.AdditionalInformationList.Count > 0)
            {
                var item = dataSource.D44.AdditionalInformationList.FirstOrDefault();
                dataSource.D441Text.Value = item.PrPav1.Value;
                dataSource.D442Text.Value = item.PrPav2.Value;
                dataSource.D443Text.Value = item.PrPav3.Value;
                dataSource.D444Text.Value = item.PrPav4.Value;
            }
        }

        private void UpdateContainerWrapper()
        {
            // Only the first child is removed, which is enough because each call adds at most one
            // sub-form.
            if (ContainerWrapperControl.UiControls != null && ContainerWrapperControl.UiControls.Count > 0) ContainerWrapperControl.RemoveControl(ContainerWrapperControl.UiControls[0] as IUiControl);
            ContainerWrapperControl.Visible = true;

            var bdType = dataSource.Document.Header.D001.Value;
            D44Article d44Article = null;
            var bdTypeWithCurrentSelection = bdType + currentSelection;
            // A type and choice pair with no article hides the panel and clears all four PI flags
            // in the else branch.
            if (dataSource.D44Articles.TryGetValue(bdTypeWithCurrentSelection, out d44Article))
            {
                // Several pairs share one sub-form, for example IM11, EK9, TR4 and ST3 all show
                // the same one; a known article with no listed pair only hides the panel.
                if (bdTypeWithCurrentSelection == "IM8") ContainerWrapperControl.AddControl(imPrekGavPVM.Value);
                else if (bdTypeWithCurrentSelection == "IM9" || bdTypeWithCurrentSelection == "EK7") ContainerWrapperControl.AddControl(ek224416.Value);
                else if (bdTypeWithCurrentSelection == "IM10") ContainerWrapperControl.AddControl(im274919.Value);
                else if (bdTypeWithCurrentSelection == "IM11" || bdTypeWithCurrentSelection == "EK9" || bdTypeWithCurrentSelection == "TR4" || bdTypeWithCurrentSelection == "ST3") ContainerWrapperControl.AddControl(ek224418.Value);
                else if (bdTypeWithCurrentSelection == "EK4") ContainerWrapperControl.AddControl(ek224413.Value);
                else if (bdTypeWithCurrentSelection == "EK8") ContainerWrapperControl.AddControl(ek224417.Value);
                else if (bdTypeWithCurrentSelection == "TR2") ContainerWrapperControl.AddControl(tr304411.Value);
                else ContainerWrapperControl.Visible = false;

                // Each PI flag becomes true only when the article lists that very flag item in
                // PIitems, so the article decides which of the four lines are in use.
                dataSource.D44.D441PI.Value = d44Article.PIitems.Contains(dataSource.D44.D441PI);
                dataSource.D44.D442PI.Value = d44Article.PIitems.Contains(dataSource.D44.D442PI);
                dataSource.D44.D443PI.Value = d44Article.PIitems.Contains(dataSource.D44.D443PI);
                dataSource.D44.D444PI.Value = d44Article.PIitems.Contains(dataSource.D44.D444PI);
            }
            else
            {
                dataSource.D44.D441PI.Value = false;
                dataSource.D44.D442PI.Value = false;
                dataSource.D44.D443PI.Value = false;
                dataSource.D44.D444PI.Value = false;
                ContainerWrapperControl.Visible = false;
            }

            // Refreshes the panel after its child and visibility have changed.
            ContainerWrapperControl.UpdateControl();
        }

        public override async System.Threading.Tasks.Task Save()
        {
            // BeforeSave must run first so the base save writes the lines and flags it has just
            // adjusted.
            BeforeSave();
            await base.Save();
        }


        private void BeforeSave()
        {
            var bdType = dataSource.Document.Header.D001.Value;
            D44Article d44Article = null;
            // Without an article for the current choice no text is built and only the empty-text
            // flag clearing at the end applies.
            if (dataSource.D44Articles.TryGetValue(bdType + currentSelection, out d44Article))
            {
                // A single description row holding a one-digit placeholder in braces is treated as
                // a template to fill; several rows are copied as fixed lines instead.
                if (d44Article.DescriptionRows.Count == 1 && Regex.IsMatch(d44Article.DescriptionRows.FirstOrDefault(), @"{\d}"))
                {
                    // For example the row "Permit {0} from {1}" with texts "A1" and "B2" becomes
                    // "Permit A1 from B2"; placeholders above {3} are left unchanged.
                    var description = Regex.Replace(d44Article.DescriptionRows.FirstOrDefault(), @"\{0\}", dataSource.D441Text);
                    description = Regex.Replace(description, @"\{1\}", dataSource.D442Text);
                    description = Regex.Replace(description, @"\{2\}", dataSource.D443Text);
                    description = Regex.Replace(description, @"\{3\}", dataSource.D444Text);

                    // Only the lines whose PI flag is set receive text, in order from D441 to
                    // D444.
                    List<DocumentItemBase<string>> textLines = new List<DocumentItemBase<string>>();
                    if (dataSource.D44.D441PI.Value) textLines.Add(dataSource.D44.D441);
                    if (dataSource.D44.D442PI.Value) textLines.Add(dataSource.D44.D442);
                    if (dataSource.D44.D443PI.Value) textLines.Add(dataSource.D44.D443);
                    if (dataSource.D44.D444PI.Value) textLines.Add(dataSource.D44.D444);

                    List<string> sourceStringList = new List<string> { description };
                    // The filled description is passed to the parser in text-to-items mode with a
                    // space delimiter, which writes it into the collected lines.
                    var run = new MuitineDocumentItemTextParser
                    {
                        Mode = DocumentItemTextParserMode.TextToDocumentItems,
                        TextLines = textLines,
                        SourceStringList = sourceStringList,
                        SourceDelimiter = " "
                    };
                    run.Run();

                    // The entered texts are stored before the lines below overwrite them, so
                    // reopening the form shows what was typed and not the filled template.
                    SaveValuesFromFormToTemporaryItem();
                    base.DataSource.D441Text.Value = dataSource.D44.D441.Value;
                    base.DataSource.D442Text.Value = dataSource.D44.D442.Value;
                    base.DataSource.D443Text.Value = dataSource.D44.D443.Value;
                    base.DataSource.D444Text.Value = dataSource.D44.D444.Value;
                }
                else if (d44Article.DescriptionRows.Count > 0)
                {
                    // Fixed rows are copied one per line; lines beyond the number of rows get
                    // empty text, so two rows leave D443Text and D444Text empty.
                    base.DataSource.D441Text.Value = string.IsNullOrEmpty(d44Article.DescriptionRows[0]) ? "" : d44Article.DescriptionRows[0];
                    base.DataSource.D442Text.Value = d44Article.DescriptionRows.Count < 2 ? "" : d44Article.DescriptionRows[1];
                    base.DataSource.D443Text.Value = d44Article.DescriptionRows.Count < 3 ? "" : d44Article.DescriptionRows[2];
                    base.DataSource.D444Text.Value = d44Article.DescriptionRows.Count < 4 ? "" : d44Article.DescriptionRows[3];
                }
            }
            // A line keeps its PI flag only when its text is non-empty, whatever path came before,
            // including when no article matched.
            base.DataSource.D44.D441PI.Value = base.DataSource.D44.D441PI.Value && !string.IsNullOrEmpty(base.DataSource.D441Text.Value);
            base.DataSource.D44.D442PI.Value = base.DataSource.D44.D442PI.Value && !string.IsNullOrEmpty(base.DataSource.D442Text.Value);
            base.DataSource.D44.D443PI.Value = base.DataSource.D44.D443PI.Value && !string.IsNullOrEmpty(base.DataSource.D443Text.Value);
            base.DataSource.D44.D444PI.Value = base.DataSource.D44.D444PI.Value && !string.IsNullOrEmpty(base.DataSource.D444Text.Value);
        }

        /// <summary>
        /// Stores the four edited texts in the first AdditionalInformation entry, reusing it when
        /// present.
        /// </summary>
        private void SaveValuesFromFormToTemporaryItem()
        {
            var result = dataSource.D44.AdditionalInformationList.FirstOrDefault();
            if (result == null) result = new AdditionalInformation(dataSource.D44);
            result.PrPav1.Value = dataSource.D441Text.Value;
            result.PrPav2.Value = dataSource.D442Text.Value;
            result.PrPav3.Value = dataSource.D443Text.Value;
            result.PrPav4.Value = dataSource.D444Text.Value;
            // Only a newly created entry gets D321, the fixed type and box codes and is added to
            // the list; an existing entry only has its texts updated.
            if (dataSource.D44.AdditionalInformationList.FirstOrDefault() == null)
            {
                result.D321.Value = dataSource.D321.Value;
                result.InfoType.Value = "DPI";
                result.Langel.Value = "L44";
                dataSource.D44.AdditionalInformationList.Add(result);
            }
        }

        /// <summary>
        /// Builds one labelled field in which the field name serves as both the control name and
        /// the bound property name.
        /// </summary>
        public override UiModelControl GetModelControl(string fieldName, Func<IUiBindableControl> controlGetter, int width, int height = 0, bool showCaption = true, bool hideCaption = true)
        {
            // The bindable control is requested with false for its caption argument, whatever
            // showCaption holds.
            var control = GetBindableControl(fieldName, controlGetter, width, height, false);
            string controlPropertyName = "";
            string controlName = "";
            controlPropertyName = fieldName;
            controlName = controlPropertyName;
            var result = GetControl(controlName, controlPropertyName, control, control);
            
            // Data binding is set only when the controller works over a table data source.
            if (IsTableDataSource) result.SetBinding(dataSource, fieldName);
            result.Width = width;
            result.HasCaption = true;
            // A height of zero or less keeps the control's own height.
            if (height > 0) result.Height = height;
            // HasCaption is always set just above, so the caption text is blanked whenever
            // hideCaption is true, which is the default.
            if (result.HasCaption & hideCaption) result.Control.Caption = "";
            return result;
        }
    }
}
