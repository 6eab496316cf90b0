using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Tab pages. Each page has a key, a caption and a getter of its content (a control or a
    /// descriptor); a page's content is made when the page is first shown.
    /// </summary>
    public class UiModelPageFrameDescriptor : IUiModelMember
    {
        private readonly List<Page> pages = new List<Page>();

        public UiModelPageFrameDescriptor()
        {
        }

        public Factory Factory { get; private set; }

        public UiDockStyle UiDockStyle { get; set; } = UiDockStyle.None;

        /// <summary>
        /// The tab control GetControl made; null before.
        /// </summary>
        public IUiPageFrameControl Control { get; private set; }

        public void Initialize(Factory factory)
        {
            Factory = factory;
        }

        public void AddPage(string key, string caption, Func<IUiControl> contentGetter)
        {
            pages.Add(new Page() { Key = key, Caption = caption, ContentGetter = contentGetter });
            Control?.AddPage(key, caption, contentGetter);
        }

        /// <summary>
        /// A page whose content is the descriptor's control; the descriptor is initialized with this
        /// frame's factory when the page is made.
        /// </summary>
        public void AddDescriptor(string key, string caption, Func<IUiModelDescriptor> descriptorGetter)
        {
            AddPage(key, caption, () =>
            {
                IUiModelDescriptor descriptor = descriptorGetter();
                if (descriptor == null)
                    return null;
                if (descriptor.Factory == null)
                    descriptor.Initialize(Factory);
                IUiControl control = descriptor.GetControl();
                control.UiDockStyle = UiDockStyle.Fill;
                return control;
            });
        }

        /// <summary>
        /// The key of the page, or null when no page has the key.
        /// </summary>
        public string GetPage(string key)
        {
            return pages.FirstOrDefault(page => page.Key == key)?.Key;
        }

        public IUiControl GetControl()
        {
            IUiPageFrameControl control = Factory.UserInterface.Containers.PageFrame;
            control.UiDockStyle = UiDockStyle;
            control.Model = this;
            foreach (var page in pages)
                control.AddPage(page.Key, page.Caption, page.ContentGetter);
            Control = control;
            return control;
        }

        /// <summary>
        /// Makes the content of the pages not shown yet.
        /// </summary>
        public void EnsureControlCreated()
        {
            Control?.CreateAllPages();
        }

        private class Page
        {
            public string Key;
            public string Caption;
            public Func<IUiControl> ContentGetter;
        }
    }
}
