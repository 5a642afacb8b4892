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

        public override bool keepWaiting => !done;

        public WWW(string url, WWWForm form)
        {
            Post(url, form);
        }

        async void Post(string url, WWWForm form)
        {
            try {
                await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
            } catch (Exception) {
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
