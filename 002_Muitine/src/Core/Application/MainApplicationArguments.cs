/*
 * Turns the recognised options of the main program's command line into read-only properties. Each
 * option string and value that reaches PrepareParsedValue is looked up in a static table, and the
 * matching setter writes the value to this instance.
 */
using Fendezo.Klevas.Core.Application;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// The main program's command line, e.g. --user="00" --checksum=5CAN as the update runner starts it.
    /// Unknown options are ignored.
    /// </summary>
    public class MainApplicationArguments : ApplicationArguments
    {
        /// <summary>
        /// Option names must match exactly, because the dictionary uses the default case-sensitive
        /// comparer, so --User is not recognised. A null value for --appid becomes an empty string.
        /// --ignoreupdate is true when its value is null, or when the value is "true" in any case
        /// and with any surrounding spaces, such as " TRUE ". Any other value, such as "yes", gives
        /// false.
        /// </summary>
        private static Dictionary<string, Action<MainApplicationArguments, string>> commands = new Dictionary<string, Action<MainApplicationArguments, string>>()
        {
            { "--user", (arguments, value) => arguments.DefaultUser = value },
            { "--password", (arguments, value) => arguments.DefaultPassword = value },
            { "--checksum", (arguments, value) => arguments.CheckSum = value },
            { "--signature", (arguments, value) => arguments.Signature = value },
            { "--appid", (arguments, value) => arguments.ApplicationId = value ?? "" },
            { "--ignoreupdate", (arguments, value) => arguments.IgnoreUpdate = value == null || value.Trim().ToLower() == "true" },
        };

        public MainApplicationArguments(string[] args)
            : base(args)
        {
        }

        public string DefaultUser { get; private set; }

        public string DefaultPassword { get; private set; }

        /// <summary>
        /// Starts empty, and the --appid setter never stores null, so this property is never null.
        /// </summary>
        public string ApplicationId { get; private set; } = "";

        public bool IgnoreUpdate { get; private set; }

        public string CheckSum { get; private set; }

        public string Signature { get; private set; }

        protected override void PrepareParsedValue(string optionString, string valueString)
        {
            // Each call overwrites the matching property, so when one option is passed several
            // times, its last value is the one kept.
            if (commands.TryGetValue(optionString, out var setValue)) setValue(this, valueString);
        }
    }
}
