// Stand-in for the Unity engine's UnityWebRequest (engine not rebuilt): the HTTP client behind WWW; only this machine is reached
// (other hosts, or UNITY_OFFLINE=1, fail at once with an error).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal static class UnityWebRequest
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        internal static async Task<(string text, string error)> Send(string url, List<KeyValuePair<string, string>> form)
        {
            try
            {
                var uri = new Uri(url);
                if (!uri.IsLoopback || Application.internetReachability == NetworkReachability.NotReachable)
                    throw new HttpRequestException("Cannot resolve destination host");
                using HttpResponseMessage r = form == null ? await http.GetAsync(uri) : await http.PostAsync(uri, new FormUrlEncodedContent(form));
                string text = await r.Content.ReadAsStringAsync();
                return (text, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e) { return ("", e.Message); }
        }
    }
}
