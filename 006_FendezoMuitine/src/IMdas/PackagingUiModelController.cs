/*
 * Controls the packaging list form and the numberOfPackages text box that goes with it. The text
 * box is built lazily from InitializeControls and is looked up by name through
 * GetControlByDataSource. Each screen refresh shows it only while the list has at most one entry.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.List;
using System;
using System.Collections.Generic;
using System.Text;

namespace Fendezo.Muitine.IMdas
{
    public class PackagingUiModelController : HxDocumentListItemUiModelController<PackagingGroup>
    {
        /// <summary>
        /// Stays null until InitializeControls runs, so reading NumberOfPackagesTextBox earlier
        /// throws.
        /// </summary>
        private Lazy<IUiBindableControl> numberOfPackagesTextBox;

        /// <summary>
        /// Default constructor needed for inheritance.
        /// </summary>
        public PackagingUiModelController() { }

        public PackagingUiModelController(Factory factory, PackagingGroup dataSource) : base(factory, dataSource) { }

        public PackagingUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource) { }

        public PackagingUiModelController(Factory factory, HxDocumentListItemList<PackagingGroup> list) : base(factory, list) { }

        public override string GetFormCaption()
        {
            return Lang.GetString("PakuociuSarasas");
        }

        public IUiBindableControl NumberOfPackagesTextBox
        {
            get
            {
                return numberOfPackagesTextBox.Value;
            }
        }

        protected override IUiModelListDescriptor GetListDescriptor(DocumentGroup document)
        {
            return new PackagingUiModelListDescriptor(document, List);
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The lambda runs on first access of NumberOfPackagesTextBox, creating an integer text
            // box bound to dataSource.numberOfPackages.
            numberOfPackagesTextBox = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(dataSource.numberOfPackages, 0, 0));
        }

        /// <summary>
        /// The name match ignores case, so "NumberOfPackages" also resolves. Any other name yields
        /// null.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            if (dataSource.Equals("numberOfPackages", StringComparison.OrdinalIgnoreCase))
                return GetControl("numberOfPackages", "", NumberOfPackagesTextBox, NumberOfPackagesTextBox);
            else
                return null;
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();

            // A null List gives a null comparison, which is false, so the box stays visible.
            // Counts of 0 or 1 also keep it visible, and 2 or more hide it.
            if (List?.Count > 1)
            {
                NumberOfPackagesTextBox.Visible = false;
            }
            else
            {
                NumberOfPackagesTextBox.Visible = true;
            }

            // Rebinds after the visibility change so the box reflects the current numberOfPackages
            // value.
            NumberOfPackagesTextBox.UpdateBinding();
        }

    }
}
