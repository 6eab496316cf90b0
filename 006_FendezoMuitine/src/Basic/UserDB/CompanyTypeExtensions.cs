using Fendezo.Klevas;

namespace Fendezo.Muitine.Basic.UserDB
{
    public static class CompanyTypeExtensions
    {
        /// <summary>
        /// Localized title of the status; the status's name is the key.
        /// </summary>
        public static string GetName(this CompanyType companyType)
        {
            return Lang.GetString(companyType.ToString());
        }
    }
}
