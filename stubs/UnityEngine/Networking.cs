// Stand-in for Unity's WWW and WWWForm: a real HTTP POST of the form's fields (HttpClient).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // A coroutine that yields it waits until the request is done.
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;

        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => done;
        public override bool keepWaiting => !done;

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Post(form);
        }

        async void Post(WWWForm form)
        {
            try {
                var response = await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            } catch (Exception e) {
                error = e.Message;
            }
            done = true;
        }
    }
}

namespace UnityEngine.Networking
{
    // Unity's namespace of web requests; src/ opens it. A namespace only exists through a type in it.
    internal static class NetworkingNamespace { }
}
