/*
 * A static service registry with two maps, one keyed by type and one by type plus a name. The key
 * is the generic argument, not the instance's runtime type, so an instance registered as a base
 * type must be resolved as that same type. Registering again replaces the earlier instance, and
 * resolving anything absent gives default(T).
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
    public static class Locator
    {
        private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>();
        private static readonly Dictionary<string, object> s_named = new Dictionary<string, object>();

        public static void Register<T>(T instance)
        {
            s_services[typeof(T)] = instance;
        }

        public static void Register<T>(T instance, string name)
        {
            s_named[Key<T>(name)] = instance;
        }

        public static T Resolve<T>()
        {
            object instance;
            return s_services.TryGetValue(typeof(T), out instance) ? (T)instance : default(T);
        }

        public static T Resolve<T>(string name)
        {
            object instance;
            return s_named.TryGetValue(Key<T>(name), out instance) ? (T)instance : default(T);
        }

        public static void Clear()
        {
            s_services.Clear();
            s_named.Clear();
        }

        private static string Key<T>(string name)
        {
            // For example, Key<IStorage>("save") is "DraneTro.Storage.IStorage/save".
            return typeof(T).FullName + "/" + name;
        }
    }
}
