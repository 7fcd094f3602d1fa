/*
 * Signs a user in to Microsoft 365 for EWS and keeps the token state. One MSAL public client,
 * built on first use, holds the account cache between calls. GetAccessToken runs the device-code
 * flow, and RefreshAccessToken renews silently and falls back to that flow. Both act on the
 * instance passed in and store each token through KeepToken.
 */
using ExchangeService = Microsoft.Exchange.WebServices.Data.ExchangeService;
using Microsoft.Identity.Client;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SyviNex
{
    /// <summary>
    /// The Microsoft 365 sign-in of MigrateToOffice365: MSAL's device-code flow, and a silent renewal
    /// of the token for the account already signed in.
    /// </summary>
    public class AccessParameters
    {
        private static readonly string[] scopes = new string[] { "https://outlook.office365.com/EWS.AccessAsUser.All" };
        /// <summary>
        /// Built once, so enterprise_client_id, enterprise_tenant_id and http_client_factory are
        /// read only on the first GetApplication call, and changing them later has no effect.
        /// </summary>
        private IPublicClientApplication app;

        public string _login_type { get; set; }
        public string enterprise_client_id { get; set; }
        public string enterprise_tenant_id { get; set; }
        public string Tenant_type { get; set; }
        public bool _delete_action { get; set; }
        public string currentmailbox { get; set; }
        public ExchangeService exservices { get; set; }
        public AuthenticationResult authResult { get; set; }
        public DateTimeOffset session_expire_time { get; set; }
        public IMsalHttpClientFactory http_client_factory { get; set; }

        private IPublicClientApplication GetApplication()
        {
            if (app == null)
            {
                // An empty or null tenant gives the "common" authority of the public Azure cloud
                // instead of a single tenant.
                PublicClientApplicationBuilder builder = PublicClientApplicationBuilder.Create(enterprise_client_id)
                    .WithAuthority(AzureCloudInstance.AzurePublic, string.IsNullOrEmpty(enterprise_tenant_id) ? "common" : enterprise_tenant_id)
                    .WithDefaultRedirectUri();
                if (http_client_factory != null)
                {
                    builder = builder.WithHttpClientFactory(http_client_factory);
                }
                app = builder.Build();
            }
            return app;
        }

        /// <summary>
        /// Returns its argument so callers can store and return in one expression; currentmailbox
        /// becomes the account's username.
        /// </summary>
        private AuthenticationResult KeepToken(AuthenticationResult result)
        {
            authResult = result;
            session_expire_time = result.ExpiresOn;
            currentmailbox = result.Account.Username;
            return result;
        }

        public async Task<AuthenticationResult> GetAccessToken(AccessParameters ap)
        {
            // The callback prints MSAL's sign-in instructions, and ExecuteAsync waits until the
            // user finishes them elsewhere; a failure throws before KeepToken runs, leaving the
            // stored token unchanged.
            AuthenticationResult result = await ap.GetApplication().AcquireTokenWithDeviceCode(scopes, deviceCode =>
            {
                Console.WriteLine(deviceCode.Message);
                return Task.CompletedTask;
            }).ExecuteAsync().ConfigureAwait(false);
            return ap.KeepToken(result);
        }

        public async Task<AuthenticationResult> RefreshAccessToken(AuthenticationResult authResult, AccessParameters ap)
        {
            // Only the first cached account is renewed, and WithForceRefresh gets a new token even
            // while the cached one is still valid, so session_expire_time moves forward.
            IAccount account = (await ap.GetApplication().GetAccountsAsync().ConfigureAwait(false)).FirstOrDefault();
            if (account == null)
            {
                return await GetAccessToken(ap).ConfigureAwait(false);
            }
            try
            {
                return ap.KeepToken(await ap.GetApplication().AcquireTokenSilent(scopes, account).WithForceRefresh(true).ExecuteAsync().ConfigureAwait(false));
            }
            catch (MsalUiRequiredException)
            {
                return await GetAccessToken(ap).ConfigureAwait(false);
            }
        }
    }
}
