/*
 * Drives the program over HTTP as a signed-in user. Register posts a new company with its first
 * user, then gets a bearer token through the password grant and keeps it on the instance. Get,
 * Post, Delete and List all pass through Send, which adds that token, and then through Read, which
 * fails the test on a non-success status. One static HttpClient serves every instance, so the
 * token rides on each request rather than on the client.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace WebAppDp.Tests
{
    // A user of a newly registered company, signed in against the started program.
    public class Api
    {
        /// <summary>
        /// This is read once, when the type is first used, so every test in a run builds its paths
        /// and marketing years from the same year.
        /// </summary>
        public static readonly int Year = DateTime.UtcNow.Year;
        private static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        public string UserName { get; set; }

        public string Token { get; set; }

        public static async Task<Api> Register(string password = "heslo")
        {
            // A GUID in "N" format is 32 hex digits, so each call gets a fresh user name, company
            // name and email, and tests share no data.
            var userName = "u" + Guid.NewGuid().ToString("N");
            var registration = new
            {
                company = new { name = "Farma " + userName, ico = 12345678, dic = 87654321 },
                user = new { userName, password, name = "Jan", lastName = "Novák" },
                address = new { city = "Brno", street = "Hlavní", psc = "60200" },
                contact = new { email = userName + "@farma.cz" }
            };
            var api = new Api { UserName = userName };
            // Token is still null here, so registration goes without an Authorization header; Read
            // fails the test if it is refused.
            await api.Post("Login/SaveRegistration", registration);
            var token = await SignIn(userName, password);
            Assert.Equal(HttpStatusCode.OK, token.StatusCode);
            api.Token = (string)JsonNode.Parse(await token.Content.ReadAsStringAsync())["access_token"];
            return api;
        }

        public static Task<HttpResponseMessage> SignIn(string userName, string password)
        {
            // This returns the raw response instead of going through Read, so a caller can check a
            // refused sign-in, as the SignIn test does with status 400.
            return Http.PostAsync("token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "password", ["username"] = userName, ["password"] = password
            }));
        }

        public Task<HttpResponseMessage> Send(HttpMethod method, string path, object body = null)
        {
            var request = new HttpRequestMessage(method, path);
            // A new Api() made without Register has no token and sends anonymous requests.
            if (Token != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token);
            }
            if (body != null)
            {
                // The runtime type is passed so that anonymous objects and JsonObject bodies are
                // written with all their own properties.
                request.Content = JsonContent.Create(body, body.GetType());
            }
            return Http.SendAsync(request);
        }

        public async Task<JsonNode> Get(string path)
        {
            return await Read(await Send(HttpMethod.Get, path));
        }

        public async Task<JsonNode> Post(string path, object body)
        {
            return await Read(await Send(HttpMethod.Post, path, body));
        }

        public async Task Delete(string path)
        {
            await Read(await Send(HttpMethod.Delete, path));
        }

        public async Task<JsonArray> List(string path)
        {
            // AsArray throws when the body is not a JSON array.
            return (await Get(path)).AsArray();
        }

        private static async Task<JsonNode> Read(HttpResponseMessage response)
        {
            var text = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, response.RequestMessage.RequestUri + ": " + response.StatusCode + " " + text);
            // An empty body, as after a delete, gives null instead of a parse error.
            return text.Length == 0 ? null : JsonNode.Parse(text);
        }
    }
}
