// Stand-in for the vendor framework's command bus (not the real library).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Intuit.Ctg.Wte.UseCase;

namespace Intuit.Ctg.Map.Mediator
{
    /// <summary>
    /// Request/response bus: the last handler subscribed for a key answers it; Publish returns
    /// the handler's result, or null when nobody handles the key.
    /// </summary>
    public class CommandMediator
    {
        private readonly Dictionary<string, Subscription> myHandlers = new Dictionary<string, Subscription>();
        private readonly string myName;

        internal CommandMediator(string name)
        {
            myName = name;
        }

        /// <summary>Makes the handler answer the key (replacing an earlier one).</summary>
        public void Subscribe(string key, CommandHandler handler)
        {
            lock (myHandlers)
            {
                myHandlers[key] = new Subscription(handler, SynchronizationContext.Current);
            }
            Logger.Instance().Info(myName + " command subscribed: " + key);
        }

        /// <summary>Runs the key's handler on the calling thread and returns its result (null when none).</summary>
        public object Publish(string key, object sender, EventArgs args)
        {
            Subscription subscription = Find(key);
            Logger.Instance().Info(myName + " command published: " + key + (subscription == null ? " (no handler)" : string.Empty));
            return subscription == null ? null : subscription.Handler(sender, args);
        }

        /// <summary>Publishes a numeric key (e.g. a window message id) as its decimal text.</summary>
        public object Publish(int key, object sender, EventArgs args)
        {
            return Publish(key.ToString(CultureInfo.InvariantCulture), sender, args);
        }

        /// <summary>
        /// Runs the handler on the thread it subscribed from (or a worker) and hands the result
        /// to the callback on the publishing thread's context (or the handler's thread).
        /// </summary>
        public void AsyncPublish(string key, object sender, EventArgs args, Action<object> callback)
        {
            Subscription subscription = Find(key);
            SynchronizationContext publisherContext = SynchronizationContext.Current;
            Logger.Instance().Info(myName + " command published async: " + key + (subscription == null ? " (no handler)" : string.Empty));
            SendOrPostCallback run = delegate
            {
                object result = subscription == null ? null : subscription.Handler(sender, args);
                if (callback == null)
                {
                    return;
                }
                if (publisherContext != null)
                {
                    publisherContext.Post(delegate { callback(result); }, null);
                }
                else
                {
                    callback(result);
                }
            };
            if (subscription != null && subscription.Context != null)
            {
                subscription.Context.Post(run, null);
            }
            else if (publisherContext != null)
            {
                publisherContext.Post(run, null);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(delegate { run(null); });
            }
        }

        private Subscription Find(string key)
        {
            Subscription subscription;
            lock (myHandlers)
            {
                myHandlers.TryGetValue(key ?? string.Empty, out subscription);
            }
            return subscription;
        }

        private sealed class Subscription
        {
            public Subscription(CommandHandler handler, SynchronizationContext context)
            {
                Handler = handler;
                Context = context;
            }

            public CommandHandler Handler { get; }

            public SynchronizationContext Context { get; }
        }
    }
}
