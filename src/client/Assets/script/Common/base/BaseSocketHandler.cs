/*
 * Base for socket message handlers. Subclasses map command codes to callbacks with
 * RegistSocketHandler. InjectManager then registers this object with socketManager once per mapped
 * code before calling OnInjectManager. Incoming messages reach handleSocketMsg, which runs the
 * matching callback and ignores codes it has no entry for.
 */
using System;
using System.Collections.Generic;

namespace Interface.Base
{
    /// <summary>
    /// 按协议号登记处理函数，注入manager时向socketManager注册
    /// </summary>
    public abstract class BaseSocketHandler : ISocketHandler, IManagerInjection
    {
        protected Manager manager;
        private Dictionary<int, Action<object>> handlers = new Dictionary<int, Action<object>>();

        protected void RegistSocketHandler(int cmdCode, Action<object> handler)
        {
            // Registering a code again replaces its callback. Codes added after InjectManager are
            // not registered with socketManager by this class.
            handlers[cmdCode] = handler;
        }

        public void InjectManager(IManager managerI)
        {
            manager = managerI as Manager;
            foreach (int cmdCode in handlers.Keys)
            {
                manager.socketManager.RegisterListener(cmdCode, this);
            }
            OnInjectManager();
        }

        public abstract void OnInjectManager();

        protected void Send(short cmdCode, object proto)
        {
            manager.socketManager.Send(cmdCode, proto);
        }

        public virtual void Dispose()
        {
        }

        public void handleSocketMsg(int cmdCode, object proto)
        {
            Action<object> handler;
            if (handlers.TryGetValue(cmdCode, out handler))
            {
                handler(proto);
            }
        }
    }
}
