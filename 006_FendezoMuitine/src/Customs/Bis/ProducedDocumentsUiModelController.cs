using System;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.Bis
{
    /// <summary>
    /// Provides methods for managing the UI for the ProducedDocument object
    /// </summary>
    public class ProducedDocumentsUiModelController : BdBisListUiModelController<ProducedDocument>
    {
        #region Variable declarations

        private Lazy<IUiBindableControl> d44Picker;
        private Lazy<IUiBindableControl> allGoodsCheck;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the ProducedDocumentsUiModelController class
        /// </summary>
        public ProducedDocumentsUiModelController()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProducedDocumentsUiModelController class
        /// </summary>
        /// <param name="factory">Factory for accessing the UI</param>
        /// <param name="dataSource">The data store for this item</param>
        public ProducedDocumentsUiModelController(Factory factory, ProducedDocument dataSource)
            : base(factory, dataSource)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProducedDocumentsUiModelController class
        /// </summary>
        /// <param name="factory">Factory for accessing the UI</param>
        /// <param name="dataSource">The data store for this item</param>
        public ProducedDocumentsUiModelController(Factory factory, IOrmDataRow dataSource)
            : base(factory, dataSource)
        {
        }

        #endregion 

        #region Properties

        /// <summary>
        /// Gets the picker control corresponding for document list code fields with descriptions
        /// </summary>
        public IUiBindableControl D44Picker
        {
            get { return d44Picker.Value; }
        }

        /// <summary>
        /// Gets the check box control corresponding for the all goods flag
        /// </summary>
        public IUiBindableControl AllGoodsCheck
        {
            get { return allGoodsCheck.Value; }
        }

        #endregion

        #region Virtual protected methods

        /// <summary>
        /// Add any controls that will be used for bounding within the InitializeControl method
        /// </summary>
        /// <remarks>Any controls used within the GetCommonControl method should be added here</remarks>
        protected override void InitializeControls()
        {
            base.InitializeControls();

            // TR declarations use the TR picker list; all others, including when Bd is null, use
            // the IM list.
            if (OriginalDataSource.Bd != null && (string)OriginalDataSource.Bd.Header.D001 == "TR")
                d44Picker = new Lazy<IUiBindableControl>(() => GetD44Picker(dataSource.D44TRPicker));
            else
                d44Picker = new Lazy<IUiBindableControl>(() => GetD44Picker(dataSource.D44IMPicker));
            
            allGoodsCheck = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.MPagrNo, 0, 0));
        }

        private IUiBindableControl GetD44Picker(Fendezo.Muitine.Core.Document.DocumentReferenceItem<string> referenceItem)
        {
            IUiBindableControl picker = GetDocumentPicker(referenceItem);
            // On leaving the picker, INUMER is forced to revalidate and its control rebinds, so
            // the reference number is checked against the newly chosen document type.
            picker.Leave += (sender, e) =>
                {
                    dataSource.INUMER.AlwaysPerformValidation = true;
                    INumer.UpdateBinding();
                };

            return picker;
        }

        /// <summary>
        /// Gets a user control corresponding to the bnding name
        /// </summary>
        /// <param name="dataSource">The name of the data source to find the control for</param>
        /// <returns>The control with the given name</returns>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            IUiModelControl control = base.GetControlByDataSource(dataSource);
            if (control != null)
                return control;

            // Unlike the previous documents controller, these checks are separate ifs with no
            // else, so for a name matching several of them the last match wins.
            if (dataSource.Equals("IPAVADText", StringComparison.OrdinalIgnoreCase))
                control = GetControl("D44Picker", "", D44Picker, D44Picker);
            if (dataSource.Equals("ReferencePlain", StringComparison.OrdinalIgnoreCase))
                control = GetControl("Reference", "", INumer, INumer);
            if (dataSource.Equals("IssueDatePlain", StringComparison.OrdinalIgnoreCase))
                control = GetControl("IssueDate", "", IData, IData);
            // MPagrNo is bound to a check box, matching the Boolean column that the list
            // descriptor adds.
            if (dataSource.Equals("MPagrNo", StringComparison.OrdinalIgnoreCase))
                control = GetControl("MPagrNo", "", AllGoodsCheck, AllGoodsCheck);

            return control;
        }
        #endregion        
    }
}
