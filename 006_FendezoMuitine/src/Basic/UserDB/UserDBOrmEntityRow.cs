using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class UserDBOrmEntityRow : ClassificationOrmEntityRow
    {
        public string imek_kod { get; set; }

        /// <summary>
        /// The warning shown for the company when its documents are checked.
        /// </summary>
        public string LogicWarning { get; set; }
    }
}
