/*
 * Declares a registry of shared instances and type mappings, keyed by type and an optional name.
 * Resolve gets an entry back by the same type, or by type and name, that it was registered under.
 */
using System;

namespace SOLRELIO.UI
{
    /// <summary>
    /// The container that holds the program's shared instances (implemented by <see cref="SOLRELIO.Core.SOLRELIOContainer"/>).
    /// </summary>
    public interface IDPIContainer : IDisposable
    {
        void RegisterInstance(Type t, string name, object instance);
        void RegisterInstance(Type t, object instance);
        void RegisterInstance<TInterface>(string name, TInterface instance);
        void RegisterInstance<TInterface>(TInterface instance);
        /// <summary>
        /// The WithLifetimeManager variants register the entry under a lifetime manager of the
        /// implementation instead of plainly.
        /// </summary>
        void RegisterInstanceWithLifetimeManager(Type t, object instance);
        void RegisterInstanceWithLifetimeManager<TInterface>(string name, TInterface instance);
        void RegisterInstanceWithLifetimeManager<TInterface>(TInterface instance);
        /// <summary>
        /// Maps the from type to the concrete to type that Resolve of from is to give.
        /// </summary>
        void RegisterType(Type from, Type to);
        void RegisterTypeWithLifetimeManager(Type from, Type to);
        object Resolve(Type t, string name);
        object Resolve(Type t);
        T Resolve<T>(string name);
        T Resolve<T>();
    }
}
