/*
 * Base class for battle log entries: subclasses override logType, the caller stamps the time, and
 * Trigger does nothing unless overridden.
 */
namespace Battle
{
    public class LogInfo
    {
        private float _timeStamp;

        public LogInfo()
        {
        }

        public virtual LogType logType
        {
            get
            {
                return LogType.NONE;
            }
        }

        public float timeStamp
        {
            get
            {
                return _timeStamp;
            }
            set
            {
                _timeStamp = value;
            }
        }

        public virtual void Trigger()
        {
        }
    }
}
