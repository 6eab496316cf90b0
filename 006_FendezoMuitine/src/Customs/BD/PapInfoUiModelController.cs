/*
 * Wraps one BDTemporaryListItem and exposes a control for each of its displayed fields. Each
 * control is built lazily the first time its property is read. Four are text boxes created from
 * field values. Two are captions made from the ToString text of Prpav2Full and MtVntFull.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using System;

namespace Fendezo.Muitine.Customs.Bd
{
    public class PapInfoUiModelController : MuitineUiModelController<BDTemporaryListItem>
    {
        private Lazy<IUiBindableControl> nrTextBox;
        private Lazy<IUiBindableControl> pKodasTextBox;
        private Lazy<IUiControl> prPav2TextBox;
        private Lazy<IUiBindableControl> prPav1TextBox;
        private Lazy<IUiControl> mtVntFullTextBox;
        private Lazy<IUiBindableControl> mZymosTextBox;
        public PapInfoUiModelController() : base() { }
        public PapInfoUiModelController(Factory factory, BDTemporaryListItem dataSource) : base(factory, dataSource) { }
        public IUiBindableControl NrTextBox { get => nrTextBox.Value; }
        public IUiBindableControl PKodasTextBox { get => pKodasTextBox.Value; }
        public IUiControl PrPav2TextBox { get => prPav2TextBox.Value; }
        public IUiBindableControl PrPav1TextBox { get => prPav1TextBox.Value; }
        public IUiControl MtVntFullTextBox { get => mtVntFullTextBox.Value; }
        public IUiBindableControl MZymosTextBox { get => mZymosTextBox.Value; }

        /// <summary>
        /// The Lazy wrappers are created only here, after the base setup, so reading any control
        /// property before InitializeControls has run finds its field null.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            nrTextBox = new Lazy<IUiBindableControl>(()=> GetDocumentTextBox(dataSource.D321, 0, 50));
            pKodasTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.PKodas, 0, 100));
            // The caption text is taken once, when the control is first built, so later changes to
            // Prpav2Full do not reach it; the MtVntFull caption below behaves the same way.
            prPav2TextBox = new Lazy<IUiControl>(()=> GetDocumentCaption(dataSource.Prpav2Full.ToString(), 0, 250, () => false));
            prPav1TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.PrPav1, 0, 250));
            mtVntFullTextBox = new Lazy<IUiControl>(()=> GetDocumentCaption(dataSource.MtVntFull.ToString(), 0, 50));
            mZymosTextBox = new Lazy<IUiBindableControl>(()=> GetDocumentTextBox(dataSource.MZymos, 0, 50));
        }
    }
}
