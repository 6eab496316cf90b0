/*
 * Generic edit controller exposing one bindable text box, bound to the data source's
 * sequenceNumber and returned under the key INUMER when asked for the data-source name NumberText.
 * The box is built lazily on the first read of INumer. That Lazy is only assigned in
 * InitializeControls, so reading INumer before initialization throws a NullReferenceException.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.IMdas.Hx;
using System;

namespace Fendezo.Muitine.IMdas.List
{
    public class AuthNumberUiModelController<T> : MuitineUiModelController<T>
        where T : HxDocumentListItem, new()
    {
        private Lazy<IUiBindableControl> iNumer;
        public IUiBindableControl INumer
        {
            get { return iNumer.Value; }
        }

        /// <summary>
        /// Both can be set only from inside this assembly.
        /// </summary>
        public string Type { get; internal set; }
        public string Langel { get; internal set; }

        public AuthNumberUiModelController() { }

        internal string GetFormCaption()
        {
            return "";
        }

       
        public AuthNumberUiModelController(Factory factory, T dataSource) : base(factory, dataSource)
        {
        }

        public AuthNumberUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }

       
        protected override void InitializeControls()
        {
            base.InitializeControls();
            iNumer = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.sequenceNumber));
        }

       
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // The comparison ignores case, so numbertext matches too; any other name gets null.
            if (dataSource.Equals("NumberText", StringComparison.OrdinalIgnoreCase))
                return GetControl("INUMER", "", INumer, INumer);

            return null;
        }
    }
}
