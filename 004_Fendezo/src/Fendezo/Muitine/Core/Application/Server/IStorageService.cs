using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Server
{
    /// <summary>
    /// Files kept on the server by name.
    /// </summary>
    public interface IStorageService
    {
        Task Delete(string fileName);
        Task<byte[]> Download(string fileName);
        Task Save(string fileName, byte[] contents);
        bool Exists(string fileName);
    }
}
