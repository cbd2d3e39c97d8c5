// Stand-in for the game's servers: the web game server, the web server (feedback) and the download
// server over HTTP, and the game server over TCP, all on this machine. Routes and packet handlers
// come from this partial class's "Add..." methods, one file per feature; they answer from the
// request and the small State. Every request and packet is printed and kept in Records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;
using ProtocolBuffer;

public partial class GameServer
{
    /// <summary>An HTTP request: its path (no leading slash), query and form fields.</summary>
    public class Request
    {
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public Dictionary<string, string> Form = new Dictionary<string, string>();
        public string Field(string name)
        {
            string v;
            return Form.TryGetValue(name, out v) || Query.TryGetValue(name, out v) ? v : null;
        }
    }

    /// <summary>Thrown by a route: answered as {"code":code,"message":message}.</summary>
    public class RouteError : Exception
    {
        public readonly int Code;
        public RouteError(int code, string message) : base(message) { Code = code; }
    }

    /// <summary>A route answers the "data" of {"code":0,"data":...}, or raw bytes (downloads).</summary>
    public delegate object Route(Request request);

    /// <summary>A connected game client.</summary>
    public class Session
    {
        public TcpClient Client;
        public uint Uid;
        readonly object m_Lock = new object();

        public void Send(IExtensible packet, int main, int sub)
        {
            byte[] frame = Frame(packet, main, sub);
            lock (m_Lock) Client.GetStream().Write(frame, 0, frame.Length);
        }
    }

    public readonly int HttpPort, TcpPort;
    public readonly List<string> Records = new List<string>();
    public readonly State State = new State();
    /// <summary>While set, the game server keeps its connections and records packets but answers none (a hung server).</summary>
    public volatile bool Paused;
    readonly Dictionary<string, Route> m_Routes = new Dictionary<string, Route>();
    readonly Dictionary<int, Action<Session, byte[]>> m_Handlers = new Dictionary<int, Action<Session, byte[]>>();
    readonly List<Session> m_Sessions = new List<Session>();
    readonly List<Thread> m_Threads = new List<Thread>();
    HttpListener m_Http;
    TcpListener m_Tcp;

    public GameServer(int httpPort, int tcpPort)
    {
        HttpPort = httpPort;
        TcpPort = tcpPort;
        foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
            .Where(m => m.Name.StartsWith("Add") && m.GetParameters().Length == 0))
            m.Invoke(this, null);
    }

    protected void On(string path, Route route) { m_Routes[path] = route; }
    protected void On(int main, int sub, Action<Session, byte[]> handler) { m_Handlers[main * 256 + sub] = handler; }

    /// <summary>A packet framed as the game's serializer lays it out: a 4-byte header (ushort
    /// length counting the header, main command, sub command), then the fields.</summary>
    public static byte[] Frame(IExtensible packet, int main, int sub)
    {
        byte[] buffer = new byte[65536];
        int length = 0;
        Serializer.Serialize(packet, buffer, ref length);
        BitConverter.GetBytes((ushort)length).CopyTo(buffer, 0);
        buffer[2] = (byte)main;
        buffer[3] = (byte)sub;
        return buffer.Take(length).ToArray();
    }

    public static T Read<T>(byte[] packet) where T : IExtensible, new()
    {
        T value = new T();
        Serializer.Deserialize(value, packet, 4);
        return value;
    }

    public void Record(string line)
    {
        lock (Records) Records.Add(line);
        Console.WriteLine("[server] " + line);
    }

    public void Start()
    {
        m_Http = new HttpListener();
        m_Http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
        m_Http.Start();
        Run(HttpLoop);
        StartTcp();
    }

    /// <summary>Closes both sides and waits for every thread of the server to end.</summary>
    public void Stop()
    {
        StopTcp();
        if (m_Http != null) m_Http.Close();
        m_Http = null;
        Thread[] threads;
        lock (m_Threads) threads = m_Threads.ToArray();
        foreach (Thread t in threads) t.Join();
    }

    void Run(ThreadStart work)
    {
        var thread = new Thread(work) { IsBackground = true };
        lock (m_Threads)
        {
            m_Threads.RemoveAll(t => !t.IsAlive);
            m_Threads.Add(thread);
        }
        thread.Start();
    }

    public void StartTcp()
    {
        if (m_Tcp != null) return;
        m_Tcp = new TcpListener(IPAddress.Loopback, TcpPort);
        m_Tcp.Start();
        TcpListener listener = m_Tcp;
        Run(() => AcceptLoop(listener));
    }

    /// <summary>Closes the socket side and drops every connection, as a server going down.</summary>
    public void StopTcp()
    {
        if (m_Tcp == null) return;
        m_Tcp.Stop();
        m_Tcp = null;
        lock (m_Sessions)
        {
            foreach (Session s in m_Sessions) s.Client.Close();
            m_Sessions.Clear();
        }
    }

    // ---- HTTP ------------------------------------------------------------------------------

    void HttpLoop()
    {
        HttpListener http = m_Http;
        while (http.IsListening)
        {
            HttpListenerContext context;
            try { context = http.GetContext(); }
            catch (Exception) { return; }
            Run(() => Answer(context));
        }
    }

    void Answer(HttpListenerContext context)
    {
        var request = new Request { Path = context.Request.Url.AbsolutePath.TrimStart('/') };
        foreach (string key in context.Request.QueryString.AllKeys.Where(k => k != null))
            request.Query[key] = context.Request.QueryString[key];
        if (context.Request.HasEntityBody)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            foreach (string pair in body.Split('&').Where(p => p.Length > 0))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                request.Form[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : string.Empty;
            }
        }
        Record(context.Request.HttpMethod + " /" + request.Path + context.Request.Url.Query
            + (request.Form.Count > 0 ? " " + string.Join("&", request.Form.Select(f => f.Key + "=" + f.Value).ToArray()) : string.Empty));
        byte[] answer;
        int status = 200;
        try
        {
            Route route = m_Routes.Where(r => request.Path == r.Key.TrimEnd('/') || request.Path.StartsWith(r.Key.TrimEnd('/') + "/"))
                .OrderByDescending(r => r.Key.Length).Select(r => r.Value).FirstOrDefault();
            if (route == null) throw new RouteError(404, "no route " + request.Path);
            object data;
            lock (State) data = route(request);
            answer = data as byte[] ?? Encoding.UTF8.GetBytes(Ok(data));
        }
        catch (RouteError e)
        {
            if (e is FileNotFound) status = 404;
            answer = Encoding.UTF8.GetBytes(Error(e.Code, e.Message));
        }
        catch (Exception e)
        {
            Console.WriteLine("[server] " + e);
            answer = Encoding.UTF8.GetBytes(Error(500, e.Message));
        }
        try
        {
            context.Response.StatusCode = status;
            // One request a connection: a kept-alive connection waits on delayed ACKs (~40 ms a reply).
            context.Response.KeepAlive = false;
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
        catch (Exception) { }
    }

    static string Ok(object data)
    {
        var writer = new JsonWriter();
        writer.WriteObjectStart();
        writer.WritePropertyName("code"); writer.Write(0);
        writer.WritePropertyName("data");
        JsonMapper.ToJson(data, writer);
        writer.WriteObjectEnd();
        return writer.ToString();
    }

    static string Error(int code, string message)
    {
        var jd = new JsonData();
        jd["code"] = code;
        jd["message"] = message;
        return jd.ToJson();
    }

    /// <summary>One of the game's own JSON data files (StreamingAssets beside the program), as the game reads it.</summary>
    static JsonData GameData(string file)
    {
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"), file)));
    }

    /// <summary>A JSON object from name, value pairs.</summary>
    public static JsonData Json(params object[] nameValue)
    {
        var jd = new JsonData();
        jd.SetJsonType(JsonType.Object);
        for (int i = 0; i + 1 < nameValue.Length; i += 2)
            jd[(string)nameValue[i]] = nameValue[i + 1] is JsonData ? (JsonData)nameValue[i + 1] : new JsonData(nameValue[i + 1]);
        return jd;
    }

    // ---- TCP -------------------------------------------------------------------------------

    void AcceptLoop(TcpListener listener)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            var session = new Session { Client = client };
            lock (m_Sessions) m_Sessions.Add(session);
            Run(() => ReadLoop(session));
        }
    }

    void ReadLoop(Session session)
    {
        try
        {
            NetworkStream stream = session.Client.GetStream();
            byte[] header = new byte[4];
            while (ReadFully(stream, header, 0, 4))
            {
                int length = BitConverter.ToUInt16(header, 0);
                byte[] packet = new byte[Math.Max(length, 4)];
                Array.Copy(header, packet, 4);
                if (!ReadFully(stream, packet, 4, packet.Length - 4)) break;
                int main = header[2], sub = header[3];
                Action<Session, byte[]> handler;
                bool known = m_Handlers.TryGetValue(main * 256 + sub, out handler);
                Record("packet " + main + "/" + sub + " (" + packet.Length + " bytes) from uid " + session.Uid + (known ? string.Empty : ", no handler"));
                if (known && !Paused)
                    lock (State) handler(session, packet);
            }
        }
        catch (Exception e)
        {
            if (!(e is IOException || e is ObjectDisposedException || e is ThreadAbortException)) Console.WriteLine("[server] " + e);
        }
        session.Client.Close();
        lock (m_Sessions) m_Sessions.Remove(session);
    }

    static bool ReadFully(Stream s, byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            int n = s.Read(buffer, offset, count);
            if (n <= 0) return false;
            offset += n;
            count -= n;
        }
        return true;
    }
}
