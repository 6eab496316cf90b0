/*
 * Contract for user management. It reads one UserModel by code, lists all users or only the
 * exclusively connected ones, and inserts, updates, deletes or disconnects a user. Copying
 * parameters and disconnecting everyone return a BackgroundTaskInfo.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Server
{
    public interface IUsersService
    {
        Task<BackgroundTaskInfo> CopyParameters(ParametersCopyInfo info);
        Task Delete(UserModel user);
        Task Disconnect(UserModel user);
        Task<BackgroundTaskInfo> DisconnectAll(AllUsersDisconnectRequest request);
        Task<IEnumerable<UserModel>> GetExclusiveConnectedList();
        Task<IEnumerable<UserModel>> GetList();
        Task<UserModel> GetRecord(string code);
        Task Insert(UserModel user);
        Task Update(UserModel user);
    }
}
