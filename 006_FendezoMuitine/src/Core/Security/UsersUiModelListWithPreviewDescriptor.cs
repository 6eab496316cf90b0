/*
 * Lays out the users list beside a fixed preview panel in a 700×600 split. The list side is fixed
 * at 300 pixels and its splitter cannot be dragged. The list comes from a descriptor built over
 * the same user entity.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Core.Security
{
    public class UsersUiModelListWithPreviewDescriptor : UiModelListWithPreviewDescriptor
    {
        private readonly OrmEntity<muitvart> usersList;

        public UsersUiModelListWithPreviewDescriptor(OrmEntity<muitvart> usersList)
        {
            this.usersList = usersList;
            IsPreviewFixed = true;
            InitialPreviewWidth = 150;
        }
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SplitContainer.Size = new Size(700, 600);
            SplitContainer.IsFirstPanelFixed = true;
            SplitContainer.TrySetSplitterDistance(300);
            SplitContainer.IsSplitterFixed = true;
            if (PreviewContainer.Control!=null)
            {
                PreviewContainer.Control.UiBorderStyle = UiBorderStyle.Single;
                PreviewContainer.Control.UiPadding = new UiPadding(11);
            }
        }

        public override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = new UsersUiModelOrmListDescriptor(usersList);
            return descriptor;
        }
    }
}
