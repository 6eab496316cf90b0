/*
 * Builds the timer for a partial class by passing the token, a period of REFRESH_INTERVAL_SECONDS
 * and the logger to its base constructor.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Threading;

namespace Fendezo.Muitine.Core.Document
{
    public partial class CurrentMuitineDocumentsManagerTimer
    {
        public CurrentMuitineDocumentsManagerTimer(CancellationToken token, ILogger logger)
            : base(token, TimeSpan.FromSeconds(REFRESH_INTERVAL_SECONDS), logger)
        {
        }
    }
}
