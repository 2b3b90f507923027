/*
 * Event with a fixed type string and an optional payload; only target is writable, so a dispatcher
 * can stamp the sender on it.
 */
namespace Interface.Base
{
    public class CustomEvent : IEvent
    {
        private string _type;
        private object _eventData;

        public CustomEvent(string type, object data = null)
        {
            _type = type;
            _eventData = data;
        }

        public string type { get { return _type; } }

        public object eventData { get { return _eventData; } }

        public object target { get; set; }
    }
}
