namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgadek : UserDBOrmEntityRow
    {
        /// <summary>
        /// The representative's certificate number and position, typed in the declarant's form.
        /// </summary>
        public string liudn { get; set; }

        public string atstopar { get; set; }
    }
}
