/*
 * Queues events and dispatches them later, grouped by event id. Fire only enqueues the sender and
 * args. Update dequeues them in FIFO order and calls the combined handler subscribed to each
 * event's Id, and events nobody subscribed to are dropped. Subscribe merges handlers for the same
 * id into one multicast delegate.
 */
using System;
using System.Collections.Generic;

namespace GameFramework
{
    /// <summary>
    /// 事件池。
    /// </summary>
    /// <typeparam name="T">事件类型。</typeparam>
    internal sealed class EventPool<T> where T : BaseEventArgs
    {
        /// <summary>
        /// Maps each event id to a combined delegate.
        /// </summary>
        private readonly Dictionary<int, EventHandler<T>> m_EventHandlers;
        private readonly Queue<KeyValuePair<object, T>> m_Events;

        /// <summary>
        /// 初始化事件池的新实例。
        /// </summary>
        /// <param name="mode">事件池模式，只有默认模式。</param>
        public EventPool(EventPoolMode mode)
        {
            // The mode argument is ignored.
            m_EventHandlers = new Dictionary<int, EventHandler<T>>();
            m_Events = new Queue<KeyValuePair<object, T>>();
        }

        /// <summary>
        /// 事件池轮询，按顺序把排队的事件分发给订阅其编号的处理函数。
        /// </summary>
        /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位。</param>
        /// <param name="realElapseSeconds">真实流逝时间，以秒为单位。</param>
        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            // Count is checked again on each pass, so events fired by a handler during this Update
            // are dispatched in the same call.
            while (m_Events.Count > 0)
            {
                KeyValuePair<object, T> e = m_Events.Dequeue();
                EventHandler<T> handlers = null;
                if (m_EventHandlers.TryGetValue(e.Value.Id, out handlers))
                {
                    handlers(e.Key, e.Value);
                }
            }
        }

        /// <summary>
        /// 关闭并清理事件池。
        /// </summary>
        public void Shutdown()
        {
            // Pending events that were never dispatched are discarded.
            m_Events.Clear();
            m_EventHandlers.Clear();
        }

        /// <summary>
        /// 订阅事件处理函数。
        /// </summary>
        /// <param name="id">事件编号。</param>
        /// <param name="handler">要订阅的事件处理函数。</param>
        public void Subscribe(int id, EventHandler<T> handler)
        {
            EventHandler<T> handlers = null;
            m_EventHandlers.TryGetValue(id, out handlers);
            // For the first handler the stored value is null, and null plus the handler gives the
            // handler alone. Subscribing the same handler twice makes it run twice.
            m_EventHandlers[id] = handlers + handler;
        }

        /// <summary>
        /// 抛出事件，事件在下一次轮询时分发。
        /// </summary>
        /// <param name="sender">事件源。</param>
        /// <param name="e">事件参数。</param>
        public void Fire(object sender, T e)
        {
            m_Events.Enqueue(new KeyValuePair<object, T>(sender, e));
        }
    }
}
