using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// An import operation a message names, by its MRN.
    /// </summary>
    public class ImportOperation : OrmEntityRow
    {
        public string Mrn { get; set; }
    }
}
