// Stand-in for the Unity engine's web requests (WWW, WWWForm, UnityEngine.Networking), headless; not the real engine.
// Requests are real HTTP requests (System.Net.Http) made in the background; completion is observed on the
// main thread at a frame's Tick, and a coroutine that yields the request resumes after it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Headless;

namespace UnityEngine.Networking
{
    /// <summary>One HTTP exchange; shared by WWW and UnityWebRequest.</summary>
    internal sealed class HttpExchange
    {
        /// <summary>
        /// Every request here fails with "Request timeout" after ten seconds, while Unity's
        /// UnityWebRequest has no timeout by default.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        internal long responseCode;
        internal byte[] body;
        internal string networkError;
        internal string reason;

        internal static string FullUrl(string url)
        {
            if (url == null) return "";
            return url.Contains("://") ? url : "http://" + url;
        }

        internal Task Send(string url, string method, byte[] upload, Dictionary<string, string> headers)
        {
            return Task.Run(async () =>
            {
                try
                {
                    using (HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method ?? "GET"), FullUrl(url)))
                    {
                        if (upload != null) req.Content = new ByteArrayContent(upload);
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (req.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                            if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
                        {
                            responseCode = (long)res.StatusCode;
                            reason = res.ReasonPhrase;
                            body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception e)
                {
                    networkError = e is TaskCanceledException ? "Request timeout" : e.Message;
                    responseCode = 0;
                    body = new byte[0];
                }
            });
        }
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public byte[] data { get { return payload; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] received;
        public byte[] data { get { return received; } }
        public string text { get { return received == null ? null : Encoding.UTF8.GetString(received); } }
        public bool isDone { get; internal set; }
        internal virtual void Receive(byte[] bytes) { received = bytes; isDone = true; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D tex;

        public Texture2D texture { get { return tex; } }

        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            int w, h;
            // Only the width and height are read from the PNG or JPEG header, and the texture is a
            // blank one of that size; Unity decodes the image's pixels into the texture.
            tex = ImageSize(bytes, out w, out h) ? new Texture2D(w, h) : null;
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture d = www.downloadHandler as DownloadHandlerTexture;
            return d == null ? null : d.texture;
        }

        /// <summary>Width and height read from a PNG or JPEG header; false for other data.</summary>
        static bool ImageSize(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b == null) return false;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return true;
            }
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    byte marker = b[i + 1];
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (b[i + 5] << 8) | b[i + 6];
                        w = (b[i + 7] << 8) | b[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        UnityWebRequestAsyncOperation operation;

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public bool isDone { get; private set; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call returns the same operation in this stub, while Unity throws
            // InvalidOperationException when a request is sent twice.
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            HttpExchange x = new HttpExchange();
            byte[] upload = uploadHandler == null ? null : uploadHandler.data;
            Task t = x.Send(url, method, upload, headers);
            SdkFrames.WhenDone(t, () => Finish(x));
            return operation;
        }

        void Finish(HttpExchange x)
        {
            responseCode = x.responseCode;
            if (x.networkError != null)
            {
                isNetworkError = true;
                error = x.networkError;
            }
            else
            {
                if (downloadHandler != null) downloadHandler.Receive(x.body);
                if (responseCode >= 400)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + responseCode + " " + x.reason;
                }
            }
            isDone = true;
            operation.isDone = true;
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>Form data for a POST; the game only creates an empty one.</summary>
    public class WWWForm
    {
        public WWWForm() { }
    }

    /// <summary>Legacy request: a GET started at construction; yield it to wait for the answer.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        bool done;
        byte[] body;

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return done; } }
        public byte[] bytes { get { return body; } }
        public string text { get { return body == null ? "" : Encoding.UTF8.GetString(body); } }

        public override bool keepWaiting { get { return !done; } }

        public WWW(string url)
        {
            this.url = url;
            HttpExchange x = new HttpExchange();
            Task t = x.Send(url, "GET", null, new Dictionary<string, string>());
            SdkFrames.WhenDone(t, () =>
            {
                body = x.body;
                if (x.networkError != null) error = x.networkError;
                else if (x.responseCode >= 400) error = x.responseCode + " " + x.reason;
                done = true;
            });
        }

        public void Dispose() { }
    }
}
