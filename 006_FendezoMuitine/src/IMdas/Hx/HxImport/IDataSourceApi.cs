using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fendezo.Muitine.IMdas.Hx.HxImport
{
    /// <summary>
    /// The system the IMDAS declarations are taken from.
    /// </summary>
    public interface IDataSourceApi
    {
        Task<List<HxSourceDeclaration>> GetDeclarations();
    }
}
