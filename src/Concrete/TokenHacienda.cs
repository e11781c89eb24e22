/*
 * Requests an access token from an OpenID Connect token endpoint using a password grant and keeps
 * the result in public properties. consultar picks the test or production endpoint and client id
 * and posts the credentials as a form. It then either stores the access and refresh tokens from
 * the JSON answer or sets IsFail with a FailDescription. Callers read accessToken, refreshToken
 * and IsFail after consultar returns.
 */
using Model.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Model.Concrete
{
    public class TokenHacienda
    {
        private string IDT_CLIENT_ID = "api-stag";
        private string IDP_CLIENT_ID = "api-prod";
        /// <summary>
        /// Each endpoint can be overridden by the IDT_URI or IDP_URI appSetting; the literal is
        /// used only when the key is absent.
        /// </summary>
        private string IDT_URI = ConfigurationManager.AppSettings["IDT_URI"] ?? "https://idp.comprobanteselectronicos.go.cr/auth/realms/rut-stag/protocol/openid-connect/token";
        private string IDP_URI = ConfigurationManager.AppSettings["IDP_URI"] ?? "https://idp.comprobanteselectronicos.go.cr/auth/realms/rut/protocol/openid-connect/token";
        public string accessToken { get; set; }
        public string refreshToken { get; set; }
        public bool IsFail { get; set; }
        public string FailDescription { get; set; }
        /// <summary>
        /// Blocks until the answer is read: the token and failure fields are all settled when it
        /// returns.
        /// </summary>
        public void consultar(string usuario, string password, bool isProduccion = false)
        {
            // Clearing all four results first means a reused instance never reports a token or
            // error left from an earlier call.
            accessToken = "";
            refreshToken = "";
            IsFail = false;
            FailDescription = "";

            string url = isProduccion ? IDP_URI : IDT_URI;
            string clientId = isProduccion ? IDP_CLIENT_ID : IDT_CLIENT_ID;
            try
            {
                var http = new HttpClient();


                var param = new List<KeyValuePair<string, string>>();
                param.Add(new KeyValuePair<string, string>("r", "gettoken"));
                param.Add(new KeyValuePair<string, string>("w", "token"));
                param.Add(new KeyValuePair<string, string>("grant_type", "password"));
                param.Add(new KeyValuePair<string, string>("username", usuario));
                param.Add(new KeyValuePair<string, string>("password", password));
                param.Add(new KeyValuePair<string, string>("client_id", clientId));

                // The pairs are sent as an application/x-www-form-urlencoded body, with the
                // password as one of the fields.
                var content = new FormUrlEncodedContent(param);                

                var response = http.PostAsync(url, content).Result;
                // Any status other than 200, including other 2xx codes, counts as a failure, and
                // the body is not read in that case.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    IsFail = true;
                    FailDescription = $"Error: {response.StatusCode}-{response.RequestMessage}-{response.ReasonPhrase}";
                }
                else
                {
                    string res = response.Content.ReadAsStringAsync().Result;
                    // Only access_token and refresh_token are taken from the Token object;
                    // malformed JSON throws and lands in the catch below.
                    var tk = JsonConvert.DeserializeObject<Token>(res);
                    accessToken = tk.access_token;
                    refreshToken = tk.refresh_token;
                }
            }
            catch (Exception ex)
            {
                // Network and JSON failures end here; the description adds the endpoint, the
                // client id and the user name to the exception text.
                FailDescription = ex.ToString();
                FailDescription += "\nUrl: " + url;
                FailDescription += "\nclientId" + clientId;
                FailDescription += "\nusuario" + usuario;
                IsFail = true;
            }
        }
    }
}
