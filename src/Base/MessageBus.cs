/*
 * Hands data published under a string name to each handler subscribed to that name, through the
 * one shared Instance.
 */
using System;
using System.Collections.Generic;

namespace WFanManager.Base
{
    /// <summary>
    /// 消息总线：把发布的消息交给订阅它的处理者
    /// </summary>
    public class MessageBus
    {
        public static MessageBus Instance { get; } = new MessageBus();

        /// <summary>
        /// Handlers are kept per message name in the order they subscribed; a handler added twice
        /// is called twice.
        /// </summary>
        private readonly Dictionary<string, List<Action<object>>> handlers = new Dictionary<string, List<Action<object>>>();

        /// <summary>
        /// 订阅消息
        /// </summary>
        public void Subscribe(string message, Action<object> handler)
        {
            lock (handlers)
            {
                if (!handlers.ContainsKey(message))
                    handlers[message] = new List<Action<object>>();
                handlers[message].Add(handler);
            }
        }

        /// <summary>
        /// 发布消息，按订阅顺序交给每个处理者
        /// </summary>
        public void Publish(string message, object data)
        {
            List<Action<object>> list;
            lock (handlers)
            {
                if (!handlers.TryGetValue(message, out list))
                    return;
                // The list is copied under the lock and the handlers are called outside it. A
                // handler can then subscribe or publish without the list changing during the loop
                // or blocking on the lock.
                list = new List<Action<object>>(list);
            }
            // Handlers run on the publishing thread, one after another; an exception from one
            // handler stops the rest.
            foreach (Action<object> handler in list)
                handler(data);
        }
    }
}
