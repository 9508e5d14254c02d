// Stand-in for the vendor framework's service locator (not the real library).
using System;
using System.Collections.Generic;

namespace Intuit.Ctg.Map.Factory
{
    /// <summary>Service locator: one registered instance per service type.</summary>
    public static class Ioc
    {
        private static readonly Dictionary<Type, object> myServices = new Dictionary<Type, object>();

        /// <summary>Registers (or replaces) the instance answering T.</summary>
        public static void Register<T>(T service)
        {
            lock (myServices)
            {
                myServices[typeof(T)] = service;
            }
            Logger.Instance().Info("Ioc registered " + typeof(T).FullName);
        }

        /// <summary>The instance registered for T.</summary>
        /// <exception cref="InvalidOperationException">Nothing is registered for T.</exception>
        public static T Resolve<T>()
        {
            object service;
            lock (myServices)
            {
                if (!myServices.TryGetValue(typeof(T), out service))
                {
                    throw new InvalidOperationException("No service registered for " + typeof(T).FullName);
                }
            }
            return (T)service;
        }

        /// <summary>The instance registered for T, or default (null) when none.</summary>
        public static T TryResolve<T>()
        {
            object service;
            lock (myServices)
            {
                myServices.TryGetValue(typeof(T), out service);
            }
            return service == null ? default(T) : (T)service;
        }
    }
}
