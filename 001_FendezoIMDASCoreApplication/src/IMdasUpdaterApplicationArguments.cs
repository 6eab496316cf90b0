/*
 * Turns the updater's command-line options into typed settings and works out the application's
 * home directory. The class overrides hooks of ApplicationArguments: PrepareParsedValue receives
 * each option with its value, SetDefaultArguments supplies fallbacks, and GetHomePath and
 * GetApplicationRootPath resolve directories. Each recognised option is looked up in the static
 * commands table and stored in a property. The -home value is kept in a private field, and
 * GetHomePath returns it ahead of any path derived from the executable location.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.IMdas.Hx.HxImport;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;

namespace Fendezo.IMDAS.Core.Application
{
    /// <summary>
    /// Unknown is what PrepareParsedValue uses for any option missing from the commands table, and
    /// such options are ignored.
    /// </summary>
    public enum IMdasUpdaterApplicationArgumentType : int
    {
        Unknown = 0, Mode = 1, User = 2, HomePath = 3, Password = 4, Ping = 5, Signature = 6
    }
    public class IMdasUpdaterApplicationArguments: ApplicationArguments
    {
        /// <summary>
        /// Ping
        /// </summary>
        public bool Ping { get; private set; } = false;

        /// <summary>
        /// Value of -home; when null or whitespace, GetHomePath derives the home directory from
        /// ExecutablePath instead.
        /// </summary>
        string homePath = null;
        /// <summary>
        /// Keys are matched with the dictionary's default comparer, which is case-sensitive, so
        /// "-Mode" resolves to Unknown and is ignored.
        /// </summary>
        private static Dictionary<string, IMdasUpdaterApplicationArgumentType> commands = new Dictionary<string, IMdasUpdaterApplicationArgumentType>()
        {                  
            { "-mode",IMdasUpdaterApplicationArgumentType .Mode},
            { "-user",IMdasUpdaterApplicationArgumentType .User},
            { "-pass",IMdasUpdaterApplicationArgumentType .Password},
            { "-home",IMdasUpdaterApplicationArgumentType .HomePath},
            { "-ping",IMdasUpdaterApplicationArgumentType.Ping},
            { "-sign",IMdasUpdaterApplicationArgumentType.Signature}
        };

        public IMdasUpdaterApplicationArguments(string[] args)
            : base(args)
        {
        }
        /// <summary>
        /// Importo rezimas
        /// </summary>
        public HxEngineMode Mode { get; private set; }
        /// <summary>
        /// Vartotojo vardas
        /// </summary>
        public string User { get; private set; }
        /// <summary>
        /// Vartotojo slaptažodis
        /// </summary>
        public string Password { get; private set; }
        /// <summary>
        /// Signatures
        /// </summary>
        public muitine.server.Shared.Enums.CloudHasp.Signatures Signatures { get; private set; }
        /// <summary>
        /// Moves one directory up from the base root path; for example, a base result of C:\app\bin
        /// becomes C:\app.
        /// </summary>
        protected override string GetApplicationRootPath()
        {
            string path = base.GetApplicationRootPath();

            return Directory.GetParent(path).FullName;
        }
        /// <summary>
        /// Resolution order: the explicit -home value, then ExecutablePath itself if it contains
        /// system\bin, then a parent chosen by the name of the executable folder.
        /// </summary>
        protected override string GetHomePath()
        {
            if (!string.IsNullOrWhiteSpace(homePath))
            {
                return homePath;
            }

            else
            {
                string sysPath = Path.Combine(this.ExecutablePath, "system", "bin");
                if (Directory.Exists(sysPath))
                {
                    return this.ExecutablePath;
                }
                else
                {
                    string path = "";
                    // GetFileNameWithoutExtension on a folder path yields its last segment,
                    // uppercased so the switch ignores case. A folder named net6.0 yields NET6 and
                    // falls to the default case.
                    var binOrSys = Path.GetFileNameWithoutExtension(ExecutablePath).ToUpper();
                    var exePath = ExecutablePath;
                    // RELEASE and SYSTEM climb one level, BIN two, NET three; any other folder
                    // name returns ExecutablePath unchanged.
                    switch (binOrSys)
                    {
                        case "DEBUG":
                            {
                                // Trace for the three-level branch: A\B\C\D\Debug climbs to
                                // A\B\C\D, then A\B\C, then A\B, and the result is A\B\test. The
                                // match on "muitine.server" ignores case and climbs five levels
                                // instead.
                                if (exePath.ToLower().Contains("muitine.server"))
                                    path = Path.Combine(GetParentByLevel(exePath, 5), "test");
                                else
                                    path = Path.Combine(GetParentByLevel(exePath, 3), "test");
                                break;
                            }

                        case "RELEASE":
                            {
                                path = GetParentByLevel(exePath, 1);
                                break;
                            }
                        case "NET":
                            {
                                path = GetParentByLevel(exePath, 3);
                                break;
                            }
                        case "BIN":
                            {
                                path = GetParentByLevel(exePath, 2);
                                break;
                            }
                        case "SYSTEM":
                            {
                                path = GetParentByLevel(exePath, 1);
                                break;
                            }

                        default:
                            {
                                path = exePath;
                                break;
                            }
                    }

                    return path;
                }

            }
        }

        /// <summary>
        /// Applies Directory.GetParent level times, so a level of zero or less returns the path
        /// unchanged. GetParent returns null at a drive root, so climbing past the root throws
        /// NullReferenceException.
        /// </summary>
        private string GetParentByLevel(string path, int level)
        {
            for (int i = 1; i <= level; i++)
            {
                path = Directory.GetParent(path).FullName;
            }
            return path;
        }

        /// <summary>
        /// User, password and home values are stored exactly as given, including null; there is no
        /// trimming or validation.
        /// </summary>
        protected override void PrepareParsedValue(string optionString, string valueString)
        {
            var type = IMdasUpdaterApplicationArgumentType.Unknown;
            if (commands.ContainsKey(optionString))
                type = commands[optionString];
            switch (type)
            {
                case IMdasUpdaterApplicationArgumentType.Mode:
                    {
                        // Load is the starting value. Only "import" or "openandsave", compared
                        // after lowercasing and trimming, change it; any other value, including
                        // null, leaves Load.
                        Mode = HxEngineMode.Load;
                        if (valueString?.ToLower()?.Trim() == "import")
                            Mode = HxEngineMode.Import;
                        else if (valueString?.ToLower()?.Trim() == "openandsave")
                            Mode = HxEngineMode.OpenAndSave;
                        break;
                    }
                case IMdasUpdaterApplicationArgumentType.User:
                    {
                        User = valueString;
                        break;
                    }

                case IMdasUpdaterApplicationArgumentType.Password:
                    {
                        Password = valueString;
                        break;
                    }
                case IMdasUpdaterApplicationArgumentType.HomePath:
                    {
                        homePath = valueString;
                        break;
                    }

                case IMdasUpdaterApplicationArgumentType.Ping:
                    {
                        Ping = valueString?.ToLower()?.Trim() == "true";
                        break;
                    }
                case IMdasUpdaterApplicationArgumentType.Signature:
                    {
                        try
                        {
                            // A null value becomes "0", and text that doesn't parse as a long also
                            // gives 0. For example, "-sign abc" stores the enum value 0. The cast
                            // keeps any number, even one that matches no named member.
                            if (!long.TryParse(valueString?.Trim()??"0",out long val))
                                val=0;
                            Signatures = (muitine.server.Shared.Enums.CloudHasp.Signatures)val;

                        }
                        catch
                        {
                            Signatures = muitine.server.Shared.Enums.CloudHasp.Signatures.None;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Only Mode and User get defaults here; Password, Ping and Signatures keep their type
        /// defaults.
        /// </summary>
        protected override void SetDefaultArguments()
        {
            Mode = HxEngineMode.Load;
            User = "00";
        }
    }
}
