/*
 * Reads access and refresh tokens from a JSON reply by snake_case names.
 */
using Newtonsoft.Json;

namespace Model.Entities
{
    public class Token
    {
        [JsonProperty("access_token")]
        public string access_token { get; set; }

        [JsonProperty("refresh_token")]
        public string refresh_token { get; set; }
    }
}
