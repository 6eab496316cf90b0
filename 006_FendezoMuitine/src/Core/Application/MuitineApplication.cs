/*
 * Holds the process-wide environment, which stays null until Initialize runs, and passes the
 * service provider through from FendezoApplication.
 */
using System;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// The environment of the running program.
    /// </summary>
    public static class MuitineApplication
    {
        public static MuitineEnvironment Environment { get; private set; }

        public static IServiceProvider Services => Fendezo.Klevas.FendezoApplication.Services;

        /// <summary>
        /// A later call replaces the environment for all code that reads it afterwards.
        /// </summary>
        public static void Initialize(MuitineEnvironment environment)
        {
            Environment = environment;
        }
    }
}
