using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// A guarantee of a company of the register: its type, registration number, policy or
    /// guarantee number and code; kodas is the company's code, Id the row's own number.
    /// </summary>
    public class orgagar : ClassificationOrmEntityRow
    {
        public int Id { get; set; }

        public string kodas { get; set; }

        public string ctipas { get; set; }

        public string cgrn { get; set; }

        public string cnumer { get; set; }

        public string ckodas { get; set; }
    }
}
