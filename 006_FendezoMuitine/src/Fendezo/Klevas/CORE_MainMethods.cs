namespace Fendezo.Klevas
{
    /// <summary>
    /// Keys of the framework's common message texts, read through LangSys.
    /// </summary>
    public static class CORE_MainMethods
    {
        public static string MSG_DEMESIO => LangSys.GetString(nameof(MSG_DEMESIO));
    }
}
