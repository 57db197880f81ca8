/*
 * Keeps one process-wide CompactContainer behind static methods, so a component registered by name
 * and type in one place can be looked up, listed by the type it implements, or removed in another.
 * Registration and removal absorb container errors, while lookup lets them reach the caller.
 */
using System;
using System.Collections.Generic;
using InversionOfControl;

namespace SOLRELIO.Common
{  
    /// <summary>
    /// A static wrapper of the CompactContainer object
    /// </summary>
    public class ObjectRegistry
    {
        /// <summary>
        /// Created once per process; every method below reads or changes this same instance.
        /// </summary>
        private static CompactContainer _Container = new CompactContainer();

        /// <summary>
        /// RegisterComponentInstance
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="objInstance"></param>

         public static void RegisterComponentInstance(string name, System.Type type,Object objInstance)
        {
            try
            {
                _Container.AddComponentInstance(name,type,objInstance);
            }
            catch(Exception ex)
            {
                // In debug builds the failed assert stops here at once; in release builds only the
                // log entry remains, and the caller is never told the registration failed.
                System.Diagnostics.Debug.Assert(false, ex.Message);
                Log.Debug("Error while adding component ",ex);
            }
        }

         /// <summary>
         /// Copies into a new list on each call, so the caller can change the result without
         /// changing the list the container returned.
         /// </summary>
         public static List<T> GetAll<T>()
         {
             List<ComponentInfo> componentList = _Container.Components.GetAllImplementorsFor(typeof(T));
             List<T> list=new List<T>();
             foreach(ComponentInfo info in componentList)
             {
                 // A direct cast: an instance that is not a T throws InvalidCastException here,
                 // and nothing in this method catches it.
                 list.Add((T)info.Instance);
             }
             return list;
         }

        /// <summary>
        /// GetComponentInstance
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <returns></returns>

         public static object GetComponent(string name, System.Type type)
        {
            return _Container.Resolve(name,type);
        }

        /// <summary>
        /// RemoveComponentInstance
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>

         public static void RemoveComponentInstance(string name, System.Type type)
        {
            try
            {
                _Container.RemoveComponent(name,type );
            }
            catch(Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.Message);
                Log.Debug("Error while removing component ",ex);
            }
        }
    }

}
