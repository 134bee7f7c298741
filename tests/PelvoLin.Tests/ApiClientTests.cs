/*
 * Checks the committed Refit client for IApi at the HTTP level. A Recorder handler keeps the last
 * request and its body and answers every call with a fixed 200 response holding an access token,
 * so no server is needed.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PelvoLin.Api;
using PelvoLin.Api.Dto.User;
using Refit;
using Xunit;

namespace PelvoLin.Tests
{
    public class ApiClientTests
    {
        class Recorder : HttpMessageHandler
        {
            public HttpRequestMessage Request;
            public string Body;

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Request = request;
                Body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{\"data\":{\"access_token\":\"a\"}}") };
            }
        }

        [Fact]
        public async Task TheCommittedClientSendsTheRoutesOfIApi()
        {
            var recorder = new Recorder();
            var api = RestService.For<IApi>(new HttpClient(recorder) { BaseAddress = new Uri("http://127.0.0.1:1/api") });

            // The instance's declaring type must be GeneratedPelvoLin_Api, so the test fails if
            // RestService.For builds IApi with any other class.
            Assert.Equal("GeneratedPelvoLin_Api", api.GetType().DeclaringType.Name);
            var result = await api.Login(new UserLoginDto { Email = "a@b.cy", Password = "secret" });

            Assert.Equal("a", result.Data.AccessToken);
            Assert.Equal(HttpMethod.Post, recorder.Request.Method);
            // BaseAddress ends in /api with no trailing slash, and the login route still joins to
            // /api/auth/login.
            Assert.Equal("/api/auth/login", recorder.Request.RequestUri.AbsolutePath);
            // The DTO's Email property is sent under the lowercase key.
            Assert.Contains("\"email\":\"a@b.cy\"", recorder.Body);
        }
    }
}
