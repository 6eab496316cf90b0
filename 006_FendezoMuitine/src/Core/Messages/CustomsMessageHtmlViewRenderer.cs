using System;
using System.Collections.Generic;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Markup;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Shows a customs message as HTML through the markup template registered for its class;
    /// DataSource is what the template was filled from.
    /// </summary>
    public class CustomsMessageHtmlViewRenderer : SimpleDataTaskRunner
    {
        private static readonly Dictionary<Type, Func<ICustomsMessage, MuitineFormMarkdownRenderer>> templates = new Dictionary<Type, Func<ICustomsMessage, MuitineFormMarkdownRenderer>>();

        private readonly ICustomsMessage message;

        public CustomsMessageHtmlViewRenderer(ICustomsMessage message) : base(MuitineApplication.Environment, false)
        {
            this.message = message;
        }

        public object DataSource { get; private set; }

        public string Result { get; private set; }

        /// <summary>
        /// Gives the messages of the class a markup template.
        /// </summary>
        public static void RegisterTemplate(Type messageType, Func<ICustomsMessage, MuitineFormMarkdownRenderer> rendererGetter)
        {
            templates[messageType] = rendererGetter;
        }

        public static bool HasMarkupTemplate(ICustomsMessage message)
        {
            return message != null && templates.ContainsKey(message.GetType());
        }

        protected override void RunAction()
        {
            var renderer = templates[message.GetType()](message);
            renderer.Run();
            DataSource = renderer.DataSource;
            Result = renderer.Result;
        }
    }
}
