namespace Fendezo.Klevas
{
    /// <summary>
    /// Keys of the system texts (LangSys).
    /// </summary>
    public static class LS
    {
        public const string ItemImport = nameof(ItemImport);

        public const string MSG_DEMESIO = nameof(MSG_DEMESIO);

        public const string Taipne = nameof(Taipne);
    }
}
