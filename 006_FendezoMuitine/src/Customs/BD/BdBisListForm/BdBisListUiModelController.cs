/*
 * Controller for one goods list item row. It exposes three bindable controls, bound to the row's
 * INUMER, IDATA and PrPap_N03 fields. Each control is built lazily on first access.
 * InitializeControls creates the Lazy wrappers, so it must run before any of the three properties
 * or GetControlByDataSource is used. GetControlByDataSource maps layout names onto those controls.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Orm;
using System;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class BdBisListUiModelController<T> : MuitineUiModelController<T> where T : Goods.BDGoodListItem, new()
    {
        Lazy<IUiBindableControl> iNumer;
        Lazy<IUiBindableControl> iData;
        Lazy<IUiBindableControl> prPap_N03;

        /// <summary>
        /// Reading any of these three properties builds its control once, through the factory
        /// lambda set in InitializeControls. Later reads return the same instance.
        /// </summary>
        public IUiBindableControl PrPap_N03 => prPap_N03.Value;
        

        public IUiBindableControl IData => iData.Value;

        public IUiBindableControl INumer => iNumer.Value;

        public string Type { get; internal set; }
        public string Langel { get; internal set; }

        /// <summary>
        /// Always returns an empty string, which BdBisItemUiModelForm assigns as the dialog's text.
        /// </summary>
        internal string GetFormCaption()
        {
            return "";
        }

        public BdBisListUiModelController() : base() 
        {
   
        }
        public BdBisListUiModelController(Factory factory, T dataSource) : base(factory, dataSource)
        {
        
        }

       

        public BdBisListUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }

        /// <summary>
        /// The lambdas capture dataSource but only read it when a control is first requested. So
        /// the row fields are looked up at that moment, not here.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            iNumer = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.INUMER));
            iData = new Lazy<IUiBindableControl>(() => GetDocumentDateBox(dataSource.IDATA));
            prPap_N03 = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.PrPap_N03));
        }

        /// <summary>
        /// Comparison ignores case, so "numbertext" also matches. Names map as follows:
        /// "NumberText" → INUMER, "IDATAText" → IDATA, and "PrPap_N03Text" → PrPap_N03Text. Any
        /// other name, including empty, returns null. A null name throws here, because Equals is
        /// called on it.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            if (dataSource.Equals("NumberText", StringComparison.OrdinalIgnoreCase))
                return GetControl("INUMER", "", INumer, INumer);
            else if (dataSource.Equals("IDATAText", StringComparison.OrdinalIgnoreCase))
                return GetControl("IDATA", "", IData, IData);
            else if (dataSource.Equals("PrPap_N03Text", StringComparison.OrdinalIgnoreCase))
                return GetControl("PrPap_N03Text", "", PrPap_N03, PrPap_N03);
            else
                return null;
        }
    }  
}
