// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient, started at construction.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        readonly Task _request;
        volatile bool _done;
        string _error;
        byte[] _bytes;
        Texture2D _texture;

        public WWW(string url) : this(url, null) { }

        // Form fields are POSTed as application/x-www-form-urlencoded; without a form it is a GET.
        public WWW(string url, WWWForm form)
        {
            _request = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage res = form == null
                        ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    _bytes = await res.Content.ReadAsByteArrayAsync();
                    if (!res.IsSuccessStatusCode) _error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
                catch (Exception e)
                {
                    // the engine's own text for a host that does not resolve
                    _error = e.InnerException is SocketException se && se.SocketErrorCode == SocketError.HostNotFound
                        ? "Could not resolve host: " + new Uri(url).Host : e.Message;
                }
                _done = true;
            });
        }

        // The host's frames run faster than real time: a coroutine waiting on the request waits for the reply.
        internal bool WaitDone() { _request.Wait(TimeSpan.FromSeconds(10)); return _done; }

        // null on success, as the engine's.
        public string error { get { return _done ? _error : null; } }

        public string text { get { return _done && _bytes != null ? Encoding.UTF8.GetString(_bytes) : ""; } }

        // A placeholder texture holding the bytes, once they arrived without error.
        public Texture2D texture
        {
            get
            {
                if (_texture == null && _done && _error == null && _bytes != null) _texture = new Texture2D(_bytes);
                return _texture;
            }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
