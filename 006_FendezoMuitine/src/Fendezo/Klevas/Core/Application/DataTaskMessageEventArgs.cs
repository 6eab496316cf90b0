using System;

namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// One line of a data task's log: a header, the start of a step (with the progress so far),
    /// a message, the end of a step, or an exception.
    /// </summary>
    public class DataTaskMessageEventArgs : EventArgs
    {
        public DataTaskMessageEventArgs(DataTaskMessageKind kind, string text, bool isError, decimal? progress = null, Exception exception = null)
        {
            Kind = kind;
            Text = text;
            IsError = isError;
            Progress = progress;
            Exception = exception;
        }

        public DataTaskMessageKind Kind { get; private set; }

        public string Text { get; private set; }

        public bool IsError { get; private set; }

        /// <summary>
        /// Percent done (0-100) given with the start of a step; null when unknown.
        /// </summary>
        public decimal? Progress { get; private set; }

        public Exception Exception { get; private set; }
    }
}
