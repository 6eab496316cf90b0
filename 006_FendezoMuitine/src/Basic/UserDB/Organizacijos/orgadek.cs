namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgadek : UserDBOrmEntityRow
    {
        /// <summary>
        /// The representative's certificate number, position, user code, phone and e-mail, typed
        /// in the declarant's form.
        /// </summary>
        public string liudn { get; set; }

        public string atstopar { get; set; }

        public string vart_kod { get; set; }

        public string attel { get; set; }

        public string atemail { get; set; }
    }
}
