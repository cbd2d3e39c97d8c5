using System.Collections.Generic;

namespace Utility
{
    /// <summary>
    /// Listeners by event id. DispatchEvent calls every listener registered at that moment, in the
    /// order they were added; a listener may remove itself while being called.
    /// </summary>
    public class EventManager
    {
        public delegate void EventListener(params object[] args);

        private Dictionary<EventID, List<EventListener>> m_Listeners = new Dictionary<EventID, List<EventListener>>();

        public void AddEventListener(EventID id, EventListener listener)
        {
            List<EventListener> list;
            if (!m_Listeners.TryGetValue(id, out list))
            {
                list = new List<EventListener>();
                m_Listeners.Add(id, list);
            }
            list.Add(listener);
        }

        public void RemoveEventListener(EventID id, EventListener listener)
        {
            List<EventListener> list;
            if (m_Listeners.TryGetValue(id, out list))
                list.Remove(listener);
        }

        public void DispatchEvent(EventID id, params object[] args)
        {
            List<EventListener> list;
            if (!m_Listeners.TryGetValue(id, out list))
                return;
            foreach (EventListener listener in list.ToArray())
                listener(args);
        }
    }
}
