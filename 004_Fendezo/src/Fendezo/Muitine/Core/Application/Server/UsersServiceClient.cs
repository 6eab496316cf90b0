/*
 * Client side of the users service that forwards each IUsersService call to a fixed relative path
 * through the injected server client. Reads go through ExecuteGet and all changes through
 * ExecutePost. Delete, Disconnect, Insert and Update await an OkPostResult reply but discard it,
 * so callers see only completion or an exception raised by the client. CopyParameters and
 * DisconnectAll return BackgroundTaskInfo, which suggests the server may finish those jobs in the
 * background.
 */
using Fendezo.Muitine.Core.Application.Server;
using System.Threading.Tasks;
using System.Collections.Generic;
using Fendezo.Muitine.Server.Core;
using Fendezo.Muitine.Core.Application.Server;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class UsersServiceClient : IUsersService
    {
        /// <summary>
        /// Supplied by the caller and kept for the object's lifetime; this class does not create or
        /// dispose it.
        /// </summary>
        MuitineServerClient client;
        public UsersServiceClient(MuitineServerClient client)
        {
            this.client = client;
        }

        public async Task<BackgroundTaskInfo> CopyParameters(ParametersCopyInfo info)
        {
            return await client.ExecutePost<ParametersCopyInfo, BackgroundTaskInfo>("api/muitinelan/users/copyparameters", info);
        }

        public async Task Delete(UserModel user)
        {
            // The OkPostResult reply is awaited and then dropped, so the caller's task completes
            // with no value.
            await client.ExecutePost<UserModel, OkPostResult>("api/muitinelan/users/delete", user);
        }

        public async Task Disconnect(UserModel user)
        {
            await client.ExecutePost<UserModel, OkPostResult>("api/muitinelan/users/disconnect", user);
        }

        public async Task<BackgroundTaskInfo> DisconnectAll(AllUsersDisconnectRequest request)
        {
            return await client.ExecutePost<AllUsersDisconnectRequest, BackgroundTaskInfo>("api/muitinelan/users/disconnectall", request);
        }

        public async Task<IEnumerable<UserModel>> GetExclusiveConnectedList()
        {
            // Calls the connectedlist endpoint, which differs from the method name.
            return await client.ExecuteGet<IEnumerable<UserModel>>("api/muitinelan/users/connectedlist");
        }

        public async Task<IEnumerable<UserModel>> GetList()
        {
            return await client.ExecuteGet<IEnumerable<UserModel>>("api/muitinelan/users/list");
        }

        public async Task<UserModel> GetRecord(string code)
        {
            // The code is appended to the query string exactly as passed, with no encoding.
            return await client.ExecuteGet<UserModel>("api/muitinelan/users/record?code=" + code);
        }

        public async Task Insert(UserModel user)
        {
            await client.ExecutePost<UserModel, OkPostResult>("api/muitinelan/users/insert", user);
        }

        public async Task Update(UserModel user)
        {
            await client.ExecutePost<UserModel, OkPostResult>("api/muitinelan/users/update", user);
        }
    }
}
