// Stands in for the engine's UnityEngine.Networking (this machine has no network), UnityEngine.UI and UnityEngine.EventSystems.
using System;

namespace UnityEngine.Networking
{
    public class UploadHandler { public byte[] data { get; protected set; } }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }
    /// <summary>
    /// Text and data are always empty here, unlike Unity, where they hold the downloaded response
    /// body.
    /// </summary>
    public class DownloadHandler { public string text => ""; public byte[] data => new byte[0]; }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    // Sends nothing: every request ends at once with a network error.
    public class UnityWebRequest : IDisposable
    {
        public UnityWebRequest(string url, string method = "GET") { this.url = url; this.method = method; }
        public UnityWebRequest(Uri uri, string method) : this(uri.ToString(), method) { }
        public string url, method;
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public int timeout { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError => isDone;
        public long responseCode => 0;
        /// <summary>
        /// Headers are dropped here; Unity sends them with the request.
        /// </summary>
        public void SetRequestHeader(string name, string value) { }
        public UnityWebRequestAsyncOperation Send() { isDone = true; return new UnityWebRequestAsyncOperation(); }
        public void Dispose() { }
    }
}

namespace UnityEngine.UI { internal class Placeholder { } }
namespace UnityEngine.EventSystems { internal class Placeholder { } }
