// Small stand-in for the outside InversionOfControl library (its CompactContainer), written from
// its callers in this project (SOLRELIO's configuration sections, features, data items,
// operations, mediators and ObjectRegistry). Plain reflection: components are registered under a
// key, created once on first use, and their constructor parameters are filled by type from the
// other registrations of the same container.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace InversionOfControl
{
    /// <summary>
    /// One registration of a <see cref="CompactContainer"/>: a key, the service type it is
    /// registered for, the implementing type and (once made or when given) its instance.
    /// </summary>
    public class ComponentInfo
    {
        private readonly CompactContainer _Container;
        internal readonly string _Key;
        internal readonly Type _Service;
        internal readonly Type _Implementation;
        internal object _Instance;
        internal bool _HasInstance;

        internal ComponentInfo(CompactContainer container, string key, Type service, Type implementation)
        {
            _Container = container;
            _Key = key;
            _Service = service;
            _Implementation = implementation;
        }

        /// <summary>
        /// The component's single instance; made (with constructor injection) on first access
        /// when the component was registered by type.
        /// </summary>
        public object Instance
        {
            get { return _Container.GetInstance(this); }
        }
    }

    /// <summary>The registrations of a <see cref="CompactContainer"/>.</summary>
    public class ComponentCollection
    {
        private readonly CompactContainer _Container;

        internal ComponentCollection(CompactContainer container)
        {
            _Container = container;
        }

        /// <summary>
        /// Every registration whose service or implementation type can be used as
        /// <paramref name="service"/>, in registration order.
        /// </summary>
        /// <param name="service">The type asked for.</param>
        public List<ComponentInfo> GetAllImplementorsFor(Type service)
        {
            return _Container.FindAll(service);
        }
    }

    /// <summary>
    /// A small dependency container. Each registration has a unique key and yields one instance
    /// (a singleton per registration). Registered types are built through the public constructor
    /// with the most parameters that can all be filled from other registrations; when several
    /// registrations fit a parameter, the one whose key equals the parameter name wins, then the
    /// earliest. Thread safe.
    /// </summary>
    public class CompactContainer
    {
        private readonly object _Lock = new object();
        private readonly List<ComponentInfo> _Registrations = new List<ComponentInfo>();
        private readonly HashSet<ComponentInfo> _Creating = new HashSet<ComponentInfo>();

        /// <summary>Creates an empty container.</summary>
        public CompactContainer()
        {
            Components = new ComponentCollection(this);
        }

        /// <summary>The container's registrations.</summary>
        public ComponentCollection Components { get; private set; }

        /// <summary>Registers a concrete type as its own service.</summary>
        /// <param name="key">Unique key of the registration.</param>
        /// <param name="service">Concrete class to create.</param>
        public void AddComponent(string key, Type service)
        {
            AddComponent(key, service, service);
        }

        /// <summary>Registers <paramref name="implementation"/> as the provider of <paramref name="service"/>.</summary>
        /// <param name="key">Unique key of the registration.</param>
        /// <param name="service">The service type asked for on resolve.</param>
        /// <param name="implementation">Concrete class assignable to the service.</param>
        /// <exception cref="ArgumentException">The key is taken, or the implementation is not a concrete class of the service.</exception>
        public void AddComponent(string key, Type service, Type implementation)
        {
            if (service == null) throw new ArgumentNullException("service");
            if (implementation == null) throw new ArgumentNullException("implementation");
            if (implementation.IsAbstract || implementation.IsInterface || !service.IsAssignableFrom(implementation))
                throw new ArgumentException(implementation + " is not a concrete implementation of " + service + ".", "implementation");
            Register(new ComponentInfo(this, key, service, implementation));
        }

        /// <summary>Registers an existing object under its own type.</summary>
        /// <param name="key">Unique key of the registration.</param>
        /// <param name="instance">The object (not null).</param>
        public void AddComponentInstance(string key, object instance)
        {
            if (instance == null) throw new ArgumentNullException("instance");
            AddComponentInstance(key, instance.GetType(), instance);
        }

        /// <summary>Registers an existing object as the provider of <paramref name="service"/>.</summary>
        /// <param name="key">Unique key of the registration.</param>
        /// <param name="service">The service type; the instance must be of it.</param>
        /// <param name="instance">The object (not null).</param>
        /// <exception cref="ArgumentException">The key is taken, or the instance is not of the service type.</exception>
        public void AddComponentInstance(string key, Type service, object instance)
        {
            if (service == null) throw new ArgumentNullException("service");
            if (instance == null) throw new ArgumentNullException("instance");
            if (!service.IsInstanceOfType(instance))
                throw new ArgumentException("The instance is not a " + service + ".", "instance");
            ComponentInfo info = new ComponentInfo(this, key, service, instance.GetType());
            info._Instance = instance;
            info._HasInstance = true;
            Register(info);
        }

        /// <summary>
        /// Returns the instance of the first registration for service <typeparamref name="T"/>
        /// (or, failing that, the first whose implementation is a <typeparamref name="T"/>).
        /// </summary>
        /// <exception cref="InvalidOperationException">Nothing is registered for the type.</exception>
        public T Resolve<T>()
        {
            ComponentInfo info;
            lock (_Lock)
            {
                info = _Registrations.Find(r => r._Service == typeof(T))
                    ?? _Registrations.Find(r => typeof(T).IsAssignableFrom(r._Implementation));
            }
            if (info == null)
                throw new InvalidOperationException("No component is registered for " + typeof(T) + ".");
            return (T)GetInstance(info);
        }

        /// <summary>Returns the instance registered under <paramref name="key"/> as a <typeparamref name="T"/>.</summary>
        /// <param name="key">Key of the registration.</param>
        public T Resolve<T>(string key)
        {
            return (T)Resolve(key, typeof(T));
        }

        /// <summary>Returns the instance registered under <paramref name="name"/>.</summary>
        /// <param name="name">Key of the registration.</param>
        /// <param name="type">Type the instance must have; null for any.</param>
        /// <exception cref="InvalidOperationException">No such key, or the instance is not of <paramref name="type"/>.</exception>
        public object Resolve(string name, Type type)
        {
            ComponentInfo info;
            lock (_Lock)
            {
                info = _Registrations.Find(r => r._Key == name);
            }
            if (info == null)
                throw new InvalidOperationException("No component is registered under the key '" + name + "'.");
            object instance = GetInstance(info);
            if (type != null && !type.IsInstanceOfType(instance))
                throw new InvalidOperationException("The component '" + name + "' is not a " + type + ".");
            return instance;
        }

        /// <summary>Removes the registration under <paramref name="name"/>.</summary>
        /// <param name="name">Key of the registration.</param>
        /// <param name="type">Its service type; null for any.</param>
        /// <returns>True when a registration was removed.</returns>
        public bool RemoveComponent(string name, Type type)
        {
            lock (_Lock)
            {
                int index = _Registrations.FindIndex(r => r._Key == name && (type == null || r._Service == type));
                if (index < 0)
                    return false;
                _Registrations.RemoveAt(index);
                return true;
            }
        }

        private void Register(ComponentInfo info)
        {
            if (info._Key == null) throw new ArgumentNullException("key");
            lock (_Lock)
            {
                if (_Registrations.Exists(r => r._Key == info._Key))
                    throw new ArgumentException("A component is already registered under the key '" + info._Key + "'.", "key");
                _Registrations.Add(info);
            }
        }

        internal List<ComponentInfo> FindAll(Type service)
        {
            lock (_Lock)
            {
                return _Registrations.FindAll(r => service.IsAssignableFrom(r._Service) || service.IsAssignableFrom(r._Implementation));
            }
        }

        internal object GetInstance(ComponentInfo info)
        {
            lock (_Lock)
            {
                if (info._HasInstance)
                    return info._Instance;
                if (!_Creating.Add(info))
                    throw new InvalidOperationException("Circular dependency while creating " + info._Implementation + ".");
                try
                {
                    info._Instance = Create(info._Implementation);
                    info._HasInstance = true;
                    return info._Instance;
                }
                finally
                {
                    _Creating.Remove(info);
                }
            }
        }

        // Called under _Lock. Picks the widest public constructor whose parameters can all be
        // filled from registrations that are not being created right now.
        private object Create(Type implementation)
        {
            ConstructorInfo[] constructors = implementation.GetConstructors();
            Array.Sort(constructors, (a, b) => b.GetParameters().Length.CompareTo(a.GetParameters().Length));
            foreach (ConstructorInfo constructor in constructors)
            {
                ParameterInfo[] parameters = constructor.GetParameters();
                ComponentInfo[] sources = new ComponentInfo[parameters.Length];
                bool fits = true;
                for (int i = 0; i < parameters.Length && fits; i++)
                {
                    sources[i] = FindFor(parameters[i]);
                    fits = sources[i] != null;
                }
                if (!fits)
                    continue;

                object[] arguments = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    arguments[i] = GetInstance(sources[i]);
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            throw new InvalidOperationException("No public constructor of " + implementation + " can be filled from the registered components.");
        }

        private ComponentInfo FindFor(ParameterInfo parameter)
        {
            ComponentInfo first = null;
            foreach (ComponentInfo r in _Registrations)
            {
                if (_Creating.Contains(r))
                    continue;
                if (!parameter.ParameterType.IsAssignableFrom(r._Service) && !parameter.ParameterType.IsAssignableFrom(r._Implementation))
                    continue;
                if (string.Equals(r._Key, parameter.Name, StringComparison.OrdinalIgnoreCase))
                    return r;
                if (first == null)
                    first = r;
            }
            return first;
        }
    }
}
