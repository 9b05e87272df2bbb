/*
 * Keeps a map from each service type to one registered instance and serves it through
 * IServiceProvider; AddService checks the instance against the type before storing it, and
 * RemoveService drops the entry.
 */
using System;
using System.Collections.Generic;

namespace Bombas
{
    public class AppServiceProvider : IServiceProvider
    {
        public AppServiceProvider()
        {

        }

        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type serviceType, object service)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            if (service == null)
                throw new ArgumentNullException("service");

            if (!serviceType.IsAssignableFrom(service.GetType()))
                throw new System.ArgumentException("service does not match the specified serviceType");

            // Dictionary.Add throws ArgumentException when the type is already registered, so
            // replacing a service needs RemoveService first.
            services.Add(serviceType, service);
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            // An unregistered type makes the indexer throw KeyNotFoundException.
            return services[serviceType];
        }

        public void RemoveService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            // Removing a type that was never added does nothing.
            services.Remove(serviceType);
        }
    }
}
