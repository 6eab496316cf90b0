/*
 * Exercises MuitineServerClient against a LocalHttpServer whose answer function switches on the
 * request path and returns a status and JSON text. The tests cover a login followed by an
 * authorised user call, an error reply turned into a typed exception, and the message an
 * ILICException builds from its result. The assertions see only what the client made of those
 * replies.
 */
using Fendezo.Melreno.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Muitine.Tests.Fendezo
{
    public class MuitineServerClientTests
    {
        [Fact]
        public async Task LoginTicketIsSentWithUsersCalls()
        {
            using (var server = new LocalHttpServer((request, body) =>
            {
                switch (request.Url.AbsolutePath)
                {
                    case "/api/muitinelan/authenticate":
                        var login = JsonConvert.DeserializeObject<AuthenticateRequest>(body);
                        // A wrong password gives 401 with an empty body; on success the token is
                        // ticket- followed by the user name, which the record call then expects
                        // back.
                        if (login.Password != "slapta")
                            return (401, "");
                        return (200, JsonConvert.SerializeObject(new AuthenticateResponse { Id = 7, Username = login.Username, Token = "ticket-" + login.Username }));
                    case "/api/muitinelan/users/record":
                        // The record call accepts only an Authorization header that starts with
                        // Bearer ticket-, and returns the name after that prefix as Name, so the
                        // asserted Name proves the login's token was sent.
                        var ticket = request.Headers["Authorization"];
                        if (ticket == null || !ticket.StartsWith("Bearer ticket-"))
                            return (401, "");
                        return (200, JsonConvert.SerializeObject(new UserModel { IsNew = false, Code = request.QueryString["code"], Name = ticket.Substring("Bearer ticket-".Length) }));
                }
                // Any other path gets 404 with an empty body.
                return (404, "");
            }))
            {
                var client = new MuitineServerClient(new HttpClient { BaseAddress = server.Address });

                await client.Login("jonas", "slapta");
                var user = await client.Users.GetRecord("07");

                // SessionId is the Id 7 from the authenticate reply.
                Assert.Equal(7, client.SessionId);
                Assert.Equal("07", user.Code);
                Assert.Equal("jonas", user.Name);
            }
        }

        [Fact]
        public async Task IlicErrorReplyThrowsTheExceptionOfItsResult()
        {
            // Every request gets 400 with the serialized validation error of a MustClose exception
            // whose message is empty.
            var reply = JsonConvert.SerializeObject(new MuitineServerValidationError(new ILICException(ServiceResult.MustClose, "")));
            using (var server = new LocalHttpServer((request, body) => (400, reply)))
            {
                var client = new MuitineServerClient(new HttpClient { BaseAddress = server.Address });

                // The client turns that body back into the exception type for its result, and the
                // message is the result's own text rather than the empty one sent.
                var error = await Assert.ThrowsAsync<ILICMustCloseException>(() => client.Ping());

                Assert.Equal(ServiceResult.MustClose, error.Result);
                Assert.Equal("Programa netrukus užsidarys", error.Message);
            }
        }

        [Fact]
        public void OnlyExpiredTicketKeepsCallersMessage()
        {
            // With TicketExpired, the caller's text comes first and the result's text follows it;
            // with HaspNotFound, the caller's text is dropped and only the result's text remains.
            Assert.Equal("Sesija baigėsi. Identifikacinio rakto galiojimas pasibaigęs",
                new ILICException(ServiceResult.TicketExpired, "Sesija baigėsi.").Message);
            Assert.Equal("Licencija nerasta", new ILICException(ServiceResult.HaspNotFound, "Sesija baigėsi.").Message);
        }
    }
}
