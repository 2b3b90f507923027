/*
 * Stores listeners per event type string and runs them in list order on dispatch. The second
 * constructor lets an owning object appear as the event target instead of the dispatcher.
 */
using System;
using System.Collections.Generic;

namespace Interface.Base
{
    /// <summary>
    /// 事件派发：按类型保存监听，派发时以自身为target
    /// </summary>
    public class EventDispatcher
    {
        private Dictionary<string, List<Action<IEvent>>> listeners = new Dictionary<string, List<Action<IEvent>>>();
        private object target;

        public EventDispatcher()
        {
            target = this;
        }

        public EventDispatcher(object target)
        {
            this.target = target;
        }

        public void AddEventListener(string type, Action<IEvent> listener)
        {
            List<Action<IEvent>> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<Action<IEvent>>();
                listeners[type] = list;
            }
            // Adding the same delegate twice for one type is ignored.
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        public void RemoveEventListener(string type, Action<IEvent> listener)
        {
            List<Action<IEvent>> list;
            if (listeners.TryGetValue(type, out list))
            {
                list.Remove(listener);
            }
        }

        public void DispatchEvent(IEvent e)
        {
            List<Action<IEvent>> list;
            // With no list for the type, the event is left unchanged, target included.
            if (!listeners.TryGetValue(e.type, out list))
            {
                return;
            }
            e.target = target;
            // Running over a copy lets listeners add or remove listeners mid-dispatch; those
            // changes count from the next dispatch.
            foreach (Action<IEvent> listener in list.ToArray())
            {
                listener(e);
            }
        }
    }
}
