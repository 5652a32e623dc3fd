// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP GET, or POST of the form, with
// HttpClient, which honours the standard http_proxy setting.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        readonly Task<string> request;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { request = Task.Run(() => Send(url, form)); }

        static async Task<string> Send(string url, WWWForm form)
        {
            using HttpClient client = new HttpClient();
            using HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        internal void Wait() => request.ContinueWith(_ => { }).Wait();
        public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}
