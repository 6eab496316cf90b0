namespace Fendezo.Muitine.Basic.UserDB
{
    public class BDKNumberGenerator
    {
        public string CSkyrik { get; set; }

        public string DSkyrik { get; set; }

        public string ESkyrik { get; set; }
    }
}
