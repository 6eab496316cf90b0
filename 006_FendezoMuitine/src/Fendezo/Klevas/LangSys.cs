using System;

namespace Fendezo.Klevas
{
    /// <summary>
    /// The framework's own texts (captions, buttons, questions) by key. They are held with the
    /// program texts; a key with no text shows the key itself.
    /// </summary>
    public static class LangSys
    {
        public static string GetString(string key)
        {
            return Lang.GetString(key);
        }

        public static string GetString(string key, params object[] args)
        {
            return Lang.GetString(key, args);
        }
    }
}
