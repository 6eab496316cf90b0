/*
 * Parses a program's command line into option and value pairs and hands each pair to the subclass.
 * The executable and current folders are recorded before parsing, and the home folder is settled
 * after it.
 */
using System;
using System.IO;
using System.Reflection;

namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// A program's command line. Options come as "-option value" (the value is the next argument)
    /// or as "--option=value" in one argument; a subclass takes each one in PrepareParsedValue.
    /// </summary>
    public abstract class ApplicationArguments
    {
        protected ApplicationArguments(string[] args)
        {
            // GetEntryAssembly can return null, so the executing assembly's folder is the
            // fallback.
            ExecutablePath = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
            CurrentPath = System.Environment.CurrentDirectory;

            // Defaults are set before parsing so parsed options override them, and HomePath comes
            // last so an overridden GetHomePath can use the parsed values. These virtual calls run
            // from the base constructor, before the subclass's constructor body.
            SetDefaultArguments();
            Parse(args ?? new string[0]);
            HomePath = GetHomePath();
        }

        /// <summary>
        /// The folder of the program's executable.
        /// </summary>
        public string ExecutablePath { get; private set; }

        public string HomePath { get; private set; }

        public string CurrentPath { get; private set; }

        protected virtual string GetApplicationRootPath()
        {
            return ExecutablePath;
        }

        protected virtual string GetHomePath()
        {
            return GetApplicationRootPath();
        }

        protected virtual void SetDefaultArguments()
        {
        }

        protected abstract void PrepareParsedValue(string optionString, string valueString);

        private void Parse(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                var argument = args[i];
                // Arguments that don't start with a dash and weren't taken as a value are ignored,
                // as are null or empty ones.
                if (String.IsNullOrEmpty(argument) || !argument.StartsWith("-")) continue;

                string option;
                string value = null;
                int equalsIndex = argument.IndexOf('=');
                // With "=", the option keeps its dashes and the value loses surrounding quotes:
                // --out="a b" gives option --out and value a b. Otherwise the next argument is the
                // value unless it starts with a dash, so "-x 5 -y" gives -x with 5, then -y with
                // null.
                if (equalsIndex > 0)
                {
                    option = argument.Substring(0, equalsIndex);
                    value = argument.Substring(equalsIndex + 1).Trim('"');
                }
                else
                {
                    option = argument;
                    if (i + 1 < args.Length && !args[i + 1].StartsWith("-"))
                    {
                        value = args[i + 1];
                        i++;
                    }
                }

                PrepareParsedValue(option, value);
            }
        }
    }
}
