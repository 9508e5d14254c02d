// Stand-in for the vendor framework's event bus (not the real library).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Intuit.Ctg.Map.Mediator
{
    /// <summary>Notification bus: every subscriber of a key is called on publish.</summary>
    public class EventMediator
    {
        private readonly Dictionary<string, List<EventHandler>> mySubscribers = new Dictionary<string, List<EventHandler>>();
        private readonly string myName;

        internal EventMediator(string name)
        {
            myName = name;
        }

        public void Subscribe(string key, EventHandler handler)
        {
            lock (mySubscribers)
            {
                List<EventHandler> handlers;
                if (!mySubscribers.TryGetValue(key, out handlers))
                {
                    handlers = new List<EventHandler>();
                    mySubscribers.Add(key, handlers);
                }
                handlers.Add(handler);
            }
        }

        public void Unsubscribe(string key, EventHandler handler)
        {
            lock (mySubscribers)
            {
                List<EventHandler> handlers;
                if (mySubscribers.TryGetValue(key, out handlers))
                {
                    handlers.Remove(handler);
                }
            }
        }

        /// <summary>Calls every subscriber of the key on the calling thread.</summary>
        public void Publish(string key, object sender, EventArgs args)
        {
            EventHandler[] handlers = Snapshot(key);
            Logger.Instance().Info(myName + " event published: " + key + " (" + handlers.Length + " subscribers)");
            foreach (EventHandler handler in handlers)
            {
                handler(sender, args);
            }
        }

        /// <summary>Calls the subscribers later, on a worker thread (an exception there is unhandled, as on any background thread).</summary>
        public void AsyncPublish(string key, object sender, EventArgs args)
        {
            EventHandler[] handlers = Snapshot(key);
            Logger.Instance().Info(myName + " event published async: " + key + " (" + handlers.Length + " subscribers)");
            ThreadPool.QueueUserWorkItem(delegate
            {
                foreach (EventHandler handler in handlers)
                {
                    handler(sender, args);
                }
            });
        }

        private EventHandler[] Snapshot(string key)
        {
            lock (mySubscribers)
            {
                List<EventHandler> handlers;
                return mySubscribers.TryGetValue(key ?? string.Empty, out handlers) ? handlers.ToArray() : new EventHandler[0];
            }
        }
    }
}
