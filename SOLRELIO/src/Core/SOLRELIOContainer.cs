/*
 * Forwards registration and resolution calls to a Unity container, which is either passed in or
 * created here. Some overloads attach a ContainerControlledLifetimeManager so the container keeps
 * a single instance or single resolved object. Disposing the wrapper disposes the Unity container,
 * so no call may be made afterwards.
 */
using System;
using Unity;
using Unity.Lifetime;
using SOLRELIO.UI;
using SOLRELIO.Localization;

namespace SOLRELIO.Core
{
    public class SOLRELIOContainer : IDPIContainer, IDisposable
    {
        /// <summary>
        /// The wrapper owns this container even when it was passed in, because Dispose disposes it.
        /// </summary>
        private IUnityContainer _UnityContainer = null;
        private bool _IsDisposed = false;

        public SOLRELIOContainer(IUnityContainer unityContainer)
        {
            _UnityContainer = unityContainer;
        }

        public SOLRELIOContainer()
        {
            _UnityContainer = new UnityContainer();
        }

        public void RegisterInstance(Type t, string name, object instance)
        {
            _UnityContainer.RegisterInstance(t, name, instance);
        }

        public void RegisterInstance(Type t, object instance)
        {
            _UnityContainer.RegisterInstance(t, instance);
        }

        public void RegisterInstance<TInterface>(string name, TInterface instance)
        {
            _UnityContainer.RegisterInstance(name, instance);
        }

        public void RegisterInstance<TInterface>(TInterface instance)
        {
            _UnityContainer.RegisterInstance(instance);
        }

        /// <summary>
        /// Passes no lifetime manager, so it registers exactly as RegisterInstance(Type, object)
        /// does.
        /// </summary>
        public void RegisterInstanceWithLifetimeManager(Type t, object instance)
        {
            _UnityContainer.RegisterInstance(t, instance);
        }

        public void RegisterInstanceWithLifetimeManager<TInterface>(string name, TInterface instance)
        {
            // ContainerControlledLifetimeManager makes the container hold this instance until the
            // container is disposed.
            _UnityContainer.RegisterInstance(name, instance, new ContainerControlledLifetimeManager());
        }

        public void RegisterInstanceWithLifetimeManager<TInterface>(TInterface instance)
        {
            _UnityContainer.RegisterInstance(instance, new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Registers a type mapping with Unity's default (transient) lifetime.
        /// </summary>
        public void RegisterType(Type from, Type to)
        {
            _UnityContainer.RegisterType(from, to);
        }

        public void RegisterTypeWithLifetimeManager(Type from, Type to)
        {
            // With ContainerControlledLifetimeManager the first Resolve creates an instance of
            // "to", and later resolves of "from" return that same object.
            _UnityContainer.RegisterType(from, to,
                                        new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// The name selects a named registration, which is separate from the unnamed default for
        /// the same type.
        /// </summary>
        public object Resolve(Type t, string name)
        {
            return _UnityContainer.Resolve(t, name);
        }

        public object Resolve(Type t)
        {
            return _UnityContainer.Resolve(t);
        }

        public T Resolve<T>(string name)
        {
            return _UnityContainer.Resolve<T>(name);
        }

        public T Resolve<T>()
        {
            return _UnityContainer.Resolve<T>();
        }

        public void Dispose()
        {
            // A second call returns here, so the Unity container is disposed only once.
            if (_IsDisposed)
                return;

            Dispose(true);
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// The flag is set first. After this the field is null, so any later Register or Resolve
        /// call throws NullReferenceException.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            _IsDisposed = true;
            if (disposable)
            {
                _UnityContainer.Dispose();
                _UnityContainer = null;
            }
        }

    }
}
