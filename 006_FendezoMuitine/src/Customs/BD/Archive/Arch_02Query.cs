namespace Fendezo.Muitine.Customs.BD.Archive
{
    public class Arch_02Query
    {
    }
}
