// Stand-in for the Unity engine: WWW and WWWForm. A request runs on a thread of its own (GET of file:
// and http: addresses, POST of a form) and isDone turns true when it has finished, so a coroutine
// can yield on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public IList<KeyValuePair<string, string>> fields { get { return m_Fields.AsReadOnly(); } }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
        public byte[] data
        {
            get
            {
                return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)).ToArray()));
            }
        }
    }

    public sealed class WWW : IDisposable
    {
        /// <summary>Every address asked for, in order (for tests and the host's log).</summary>
        public static readonly List<string> Requests = new List<string>();
        static int s_Pending;
        /// <summary>Requests not finished yet (a host waits for them before it ends: Mono may abort
        /// a process whose threads are still setting up a request).</summary>
        public static int Pending { get { return s_Pending; } }
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            lock (Requests) Requests.Add((postData == null ? "GET " : "POST ") + url);
            Interlocked.Increment(ref s_Pending);
            // A thread of its own: blocking requests on pool threads starve Mono's thread pool.
            new Thread(() => Fetch(postData)) { IsBackground = true }.Start();
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        /// <summary>The image as a texture. Nothing is decoded: a blank 4×4 texture named after the file.</summary>
        public Texture2D texture { get { return new Texture2D(4, 4) { name = url.Substring(url.LastIndexOf('/') + 1) }; } }
        public void Dispose() { }

        void Fetch(byte[] postData)
        {
            try
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                }
                else
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);
                    request.Timeout = 15000;
                    if (postData != null)
                    {
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        using (Stream s = request.GetRequestStream()) s.Write(postData, 0, postData.Length);
                    }
                    try
                    {
                        using (var response = (HttpWebResponse)request.GetResponse()) m_Bytes = Read(response);
                    }
                    catch (WebException e)
                    {
                        if (e.Response == null) throw;
                        using (var response = (HttpWebResponse)e.Response)
                        {
                            m_Bytes = Read(response);
                            m_Error = (int)response.StatusCode + " " + response.StatusDescription;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
            Interlocked.Decrement(ref s_Pending);
        }

        static byte[] Read(WebResponse response)
        {
            using (Stream s = response.GetResponseStream())
            using (var m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }
    }
}
