using System.Collections.Generic;

/// <summary>
/// 消息中心: hands messages raised on other threads to game code on the main thread. Messages
/// entered from any thread wait in a queue that Update empties in order: a special message goes to
/// the callback registered for its id (and is dropped when none is), main-thread work (the
/// socket's packets and events) simply runs. Callbacks are kept for the whole process, as the
/// singletons that register them once (WeakNetWork) are.
/// </summary>
public class MessageCenter : MonoSingletion<MessageCenter>
{
    class Message
    {
        public int id;
        public object data;
        public DELE_VOID work;
    }

    private static Dictionary<int, OptionalSingleParams> m_Callbacks = new Dictionary<int, OptionalSingleParams>();
    private Queue<Message> m_Messages = new Queue<Message>();

    /// <summary>Any thread: queues a message for the callback registered for id.</summary>
    public void EnterSpecialMsg(int id, object data)
    {
        Enter(new Message { id = id, data = data });
    }

    /// <summary>Any thread: queues work to run on the main thread.</summary>
    public void EnterMainThread(DELE_VOID work)
    {
        Enter(new Message { work = work });
    }

    public void AddParseMessageCallback(int id, OptionalSingleParams callback)
    {
        m_Callbacks[id] = callback;
    }

    public void ReleaseParseMessageCallback(int id)
    {
        m_Callbacks.Remove(id);
    }

    private void Enter(Message message)
    {
        lock (m_Messages)
            m_Messages.Enqueue(message);
    }

    void Update()
    {
        while (true)
        {
            Message message;
            lock (m_Messages)
            {
                if (m_Messages.Count == 0)
                    return;
                message = m_Messages.Dequeue();
            }
            OptionalSingleParams callback;
            if (message.work != null)
                message.work();
            else if (m_Callbacks.TryGetValue(message.id, out callback))
                callback(message.data);
        }
    }
}
