using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using ProtocolBuffer;

/// <summary>
/// 网络连接: the TCP connection to the game server. Connecting and reading run on a worker thread;
/// every received packet and every connection event is queued on MessageCenter, whose Update hands
/// it to game code on the main thread. A frame is a 4-byte header (ushort length counting the
/// header, little-endian; main command; sub command) then the fields as Serializer writes them.
/// </summary>
public class ClientNetwork
{
    public delegate void NetCallback(byte[] buffer);

    public event DELE_VOID onConnectSuccess;
    public event DELE_VOID onConnectFail;
    public event DELE_VOID onConnectClose;

    /// <summary>One callback per main*256+sub; it gets the whole packet, header included.</summary>
    private Dictionary<int, NetCallback> m_Callbacks = new Dictionary<int, NetCallback>();
    /// <summary>The current connection; only the main thread sets it.</summary>
    private TcpClient m_Client;
    private byte[] m_SendBuffer = new byte[65536];

    public void Connect(string ip, int port)
    {
        DisConnect();
        TcpClient client = new TcpClient();
        m_Client = client;
        MessageCenter center = MessageCenter.Instance;
        Thread thread = new Thread(() => Run(client, ip, port, center));
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>Closes the connection on purpose: no onConnectClose follows.</summary>
    public void DisConnect()
    {
        if (m_Client == null)
            return;
        m_Client.Close();
        m_Client = null;
    }

    public void Send(IExtensible packet, int main, int sub, bool isWait = false)
    {
        if (m_Client == null || !m_Client.Connected)
        {
            LogManager.LogWarning("未连接服务器,消息未发送:", main, "/", sub);
            return;
        }
        int length = 0;
        Serializer.Serialize(packet, m_SendBuffer, ref length);
        m_SendBuffer[0] = (byte)length;
        m_SendBuffer[1] = (byte)(length >> 8);
        m_SendBuffer[2] = (byte)main;
        m_SendBuffer[3] = (byte)sub;
        try
        {
            m_Client.GetStream().Write(m_SendBuffer, 0, length);
        }
        catch (Exception e)
        {
            LogManager.LogWarning("消息发送失败:", main, "/", sub, " ", e.Message);
        }
    }

    public void RegisterCmd(NetCallback callback, int main, int sub)
    {
        m_Callbacks[main * 256 + sub] = callback;
    }

    /// <summary>Worker thread: connects, then reads packets until the connection ends.</summary>
    private void Run(TcpClient client, string ip, int port, MessageCenter center)
    {
        NetworkStream stream;
        try
        {
            client.Connect(ip, port);
            stream = client.GetStream();
        }
        catch (Exception)
        {
            center.EnterMainThread(() => Lost(client, false));
            return;
        }
        center.EnterMainThread(() =>
        {
            if (client == m_Client && onConnectSuccess != null)
                onConnectSuccess();
        });
        try
        {
            byte[] header = new byte[4];
            while (Read(stream, header, 0, 4))
            {
                byte[] packet = new byte[Math.Max(header[0] | header[1] << 8, 4)];
                Array.Copy(header, packet, 4);
                if (!Read(stream, packet, 4, packet.Length - 4))
                    break;
                center.EnterMainThread(() => Dispatch(client, packet));
            }
        }
        catch (Exception)
        {
        }
        center.EnterMainThread(() => Lost(client, true));
    }

    private static bool Read(NetworkStream stream, byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            int n = stream.Read(buffer, offset, count);
            if (n <= 0)
                return false;
            offset += n;
            count -= n;
        }
        return true;
    }

    /// <summary>Main thread: hands a packet of the current connection to its callback.</summary>
    private void Dispatch(TcpClient client, byte[] packet)
    {
        if (client != m_Client)
            return;
        NetCallback callback;
        if (m_Callbacks.TryGetValue(packet[2] * 256 + packet[3], out callback))
            callback(packet);
        else
            LogManager.Log("未注册的消息:", packet[2], "/", packet[3]);
    }

    /// <summary>
    /// Main thread: the current connection failed to connect or was closed by the other side. A
    /// connection closed on purpose or replaced by a newer Connect raises nothing.
    /// </summary>
    private void Lost(TcpClient client, bool connected)
    {
        if (client != m_Client)
            return;
        m_Client = null;
        client.Close();
        DELE_VOID handler = connected ? onConnectClose : onConnectFail;
        if (handler != null)
            handler();
    }
}
