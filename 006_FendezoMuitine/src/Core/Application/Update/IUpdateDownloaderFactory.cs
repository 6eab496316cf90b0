/*
 * Declares how a downloader is obtained for a given environment.
 */
namespace Fendezo.Muitine.Core.Application.Update
{
    public interface IUpdateDownloaderFactory
    {
        IUpdateDownloader Create(MuitineEnvironment environment);
    }
}
