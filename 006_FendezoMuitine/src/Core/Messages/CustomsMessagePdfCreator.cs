using System;
using System.Collections.Generic;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Writes a customs message as a PDF file through the PDF template registered for its class.
    /// </summary>
    public class CustomsMessagePdfCreator : SimpleDataTaskRunner
    {
        private static readonly Dictionary<Type, Action<ICustomsMessage, string>> templates = new Dictionary<Type, Action<ICustomsMessage, string>>();

        public CustomsMessagePdfCreator(ApplicationEnvironmentCore environment, ILogger logger) : base(environment, false)
        {
            if (logger != null)
                Logger = logger;
        }

        public ICustomsMessage DataSource { get; set; }

        /// <summary>
        /// The PDF file to write.
        /// </summary>
        public string ResultFile { get; set; }

        /// <summary>
        /// Gives the messages of the class a PDF template: writer(message, file) writes the PDF.
        /// </summary>
        public static void RegisterTemplate(Type messageType, Action<ICustomsMessage, string> writer)
        {
            templates[messageType] = writer;
        }

        public static bool HasPdfTemplate(ICustomsMessage message)
        {
            return message != null && templates.ContainsKey(message.GetType());
        }

        protected override void RunAction()
        {
            templates[DataSource.GetType()](DataSource, ResultFile);
        }
    }
}
