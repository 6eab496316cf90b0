/*
 * Gives the BDK document screen five extra bindable controls, each built on the first read of its
 * property. InitializeControls must run before any of these properties is read, because it is what
 * assigns the Lazy fields, and until then each field is null. Three controls bind to fields of the
 * BDDocument header, reached through NctsMdasData and FirstGood. The two pickers bind directly to
 * the data row's UNDG and Transp_MB.
 */
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls;
using System;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class BdkDocumentUiModelController : MuitineDocumentUiModelController<BDGood>
    {
        /// <summary>
        /// Each Lazy defers building its control until the matching property is first read, and
        /// returns that same instance on later reads.
        /// </summary>
        private Lazy<IUiBindableControl> komRegNrTextBox;
        private Lazy<IUiBindableControl> placeOfLoadingTextBox;
        private Lazy<IUiBindableControl> placeOfUnLoadingTextBox;
        private Lazy<IUiBindableControl> undgPicker;
        private Lazy<IUiBindableControl> transpMbPicker;

        public IUiBindableControl KomRegNrTextBox
        {
            get
            {
                return komRegNrTextBox.Value;
            }
        }

        public IUiBindableControl PlaceOfLoadingTextBox
        {
            get
            {
                return placeOfLoadingTextBox.Value;
            }
        }

        public IUiBindableControl UNDGPicker
        {
            get
            {
                return undgPicker.Value;
            }
        }

        public IUiBindableControl PlaceOfUnLoadingTextBox
        {
            get
            {
                return placeOfUnLoadingTextBox.Value;
            }
        }

      

        public IUiBindableControl TranspMbPicker
        {
            get
            {
                return transpMbPicker.Value;
            }
        }

        

        public BdkDocumentUiModelController()
        {

        }

        public BdkDocumentUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {

        }

        /// <summary>
        /// Adds nothing to the base behaviour, and the lazily built controls are not touched here.
        /// </summary>
        public override void UpdateScreenElements()
        {
             
            base.UpdateScreenElements();
             

        }

        /// <summary>
        /// The base runs first; after that this method only wraps the control factories, and no
        /// control is built here.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The header-bound lambdas cast dataSource.Document to BDDocument with as. If the
            // document is another type, the cast gives null, and the first read of the property
            // throws NullReferenceException rather than this method.
            komRegNrTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox((dataSource.Document as Muitine.Customs.BD.BDDocument).Header.NctsMdasData.KomRegNr, 0, 395));
            placeOfLoadingTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox((dataSource.Document as Muitine.Customs.BD.BDDocument).Header.FirstGood.Pakr_Vie, 0, 275));
            undgPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.UNDG, 0, 40));

            placeOfUnLoadingTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox((dataSource.Document as Muitine.Customs.BD.BDDocument).Header.FirstGood.Iskr_Vie, 0, 275));


            transpMbPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Transp_MB, 0, 40));
        }
    }
}
