using Serilog;
using System;
using Fendezo.Framework.Core.Application;
using Microsoft.Extensions.DependencyInjection;

namespace Fendezo.Klevas
{
    /// <summary>
    /// The running program's services and its environment.
    /// </summary>
    public static class FendezoApplication
    {
        /// <summary>
        /// Set by ConfigureDependencies; null before it.
        /// </summary>
        public static IServiceProvider Services { get; private set; }

        /// <summary>
        /// The environment last initialized in this process.
        /// </summary>
        public static ApplicationEnvironmentCore EnvironmentCore { get; internal set; }

        /// <summary>
        /// Makes the log from the runner, registers the logging services, lets the program add its
        /// own registrations and builds the service provider.
        /// </summary>
        public static void ConfigureDependencies(IApplicationRunner runner, Action<ServiceCollection> configure)
        {
            var logger = runner.CreateLogger();
            if (logger != null) AppLog.Logger = logger;

            var services = new ServiceCollection();
            services.AddSingleton(typeof(Serilog.ILogger), AppLog.Logger);
            services.AddLogging(builder => builder.AddSerilog(AppLog.Logger));
            configure?.Invoke(services);

            Services = services.BuildServiceProvider();
        }
    }
}
