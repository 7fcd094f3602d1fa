// Stand-in for the Microsoft 365 sign-in service (Microsoft Entra ID), which can't be reached here.
// MSAL is handed this factory through WithHttpClientFactory: its handler answers the device-code
// request and the token requests for the one mailbox it was made for, and 404 to anything else
// (MSAL then uses its own metadata). Each token response carries a new access and refresh token.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace SyviNex
{
    public class Office365SignInStandIn : IMsalHttpClientFactory
    {
        private readonly HttpClient client;

        public Office365SignInStandIn(string mailbox)
        {
            client = new HttpClient(new SignInHandler(mailbox));
        }

        public HttpClient GetHttpClient()
        {
            return client;
        }

        private class SignInHandler : HttpMessageHandler
        {
            private readonly string mailbox;
            private readonly string uid = Guid.NewGuid().ToString();
            private readonly string tenant = Guid.NewGuid().ToString();

            public SignInHandler(string mailbox)
            {
                this.mailbox = mailbox;
            }

            private static string Base64Url(string json)
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }

            private static HttpResponseMessage Json(string json)
            {
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string path = request.RequestUri.AbsolutePath;
                if (path.EndsWith("/oauth2/v2.0/devicecode"))
                {
                    return Json("{\"user_code\":\"SYVINEX\",\"device_code\":\"" + Guid.NewGuid() + "\",\"verification_uri\":\"https://microsoft.com/devicelogin\",\"expires_in\":900,\"interval\":1,"
                        + "\"message\":\"To sign in, open https://microsoft.com/devicelogin and enter the code SYVINEX.\"}");
                }
                if (!path.EndsWith("/oauth2/v2.0/token"))
                {
                    return new HttpResponseMessage(HttpStatusCode.NotFound);
                }
                string form = await request.Content.ReadAsStringAsync();
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (string pair in form.Split('&'))
                {
                    string[] parts = pair.Split(new[] { '=' }, 2);
                    fields[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
                }
                string clientId;
                fields.TryGetValue("client_id", out clientId);
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                string idToken = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url("{\"aud\":\"" + clientId + "\",\"iss\":\"https://login.microsoftonline.com/" + tenant + "/v2.0\","
                    + "\"iat\":" + now + ",\"nbf\":" + now + ",\"exp\":" + (now + 3600) + ",\"name\":\"" + mailbox + "\",\"oid\":\"" + uid + "\",\"preferred_username\":\"" + mailbox + "\","
                    + "\"sub\":\"" + uid + "\",\"tid\":\"" + tenant + "\",\"ver\":\"2.0\"}") + ".";
                return Json("{\"token_type\":\"Bearer\",\"scope\":\"https://outlook.office365.com/EWS.AccessAsUser.All\",\"expires_in\":3600,\"ext_expires_in\":3600,"
                    + "\"access_token\":\"" + Guid.NewGuid().ToString("N") + "\",\"refresh_token\":\"" + Guid.NewGuid().ToString("N") + "\",\"id_token\":\"" + idToken + "\","
                    + "\"client_info\":\"" + Base64Url("{\"uid\":\"" + uid + "\",\"utid\":\"" + tenant + "\"}") + "\"}");
            }
        }
    }
}
