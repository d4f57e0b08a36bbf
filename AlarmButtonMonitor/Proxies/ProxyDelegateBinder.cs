/*
 * Fills each static field of a type with a delegate for a method found by metadata token.
 */
using System;
using System.Reflection;

namespace AlarmButtonMonitor.Proxies
{
    internal class ProxyDelegateBinder
    {
        internal static Module module;

        internal static void BindProxies(int typeToken)
        {
            // Adding the TypeDef table prefix turns a row number into a token: 5 gives 0x02000005.
            Type type = module.ResolveType(0x02000000 + typeToken);
            FieldInfo[] fields = type.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo field = fields[i];
                // Field token 0x04000003 plus 0x06000000 resolves token 0x0A000003.
                MethodInfo method = (MethodInfo)module.ResolveMethod(field.MetadataToken + 0x06000000);
                // The resolved type must itself be a delegate type, and the fields must be static.
                field.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }

        internal delegate void ObjectCallback(object o);

        static ProxyDelegateBinder()
        {
            module = typeof(ProxyDelegateBinder).Assembly.ManifestModule;
        }
    }
}
