using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class UserDBOrmEntityRow : ClassificationOrmEntityRow
    {
        public string imek_kod { get; set; }
    }
}
