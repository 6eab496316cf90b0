namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// The code page the imported text file is read in.
    /// </summary>
    public enum FileEncoding
    {
        Windows1257,
        UTF8
    }
}
