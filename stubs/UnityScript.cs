// Stand-in for the UnityScript runtime (UnityScript.Lang): late-bound calls and property reads by
// reflection, and the built-in parseInt.
using System;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        // A Type as target stands for its static methods. Trailing arguments fill a params array.
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            Type type = target as Type ?? target.GetType();
            foreach (MethodInfo method in type.GetMethods().Where(m => m.Name == name))
            {
                object[] call = Fit(method.GetParameters(), args);
                if (call != null)
                {
                    return method.Invoke(target is Type ? null : target, call);
                }
            }
            throw new MissingMethodException(type.Name, name);
        }

        static object[] Fit(ParameterInfo[] parameters, object[] args)
        {
            object[] call = new object[parameters.Length];
            int used = 0;
            foreach (ParameterInfo parameter in parameters)
            {
                Type type = parameter.ParameterType;
                if (used < args.Length && type.IsInstanceOfType(args[used]))
                {
                    call[parameter.Position] = args[used++];
                }
                else if (parameter.IsDefined(typeof(ParamArrayAttribute)) && args.Skip(used).All(type.GetElementType().IsInstanceOfType))
                {
                    Array rest = Array.CreateInstance(type.GetElementType(), args.Length - used);
                    Array.Copy(args, used, rest, 0, rest.Length);
                    call[parameter.Position] = rest;
                    used = args.Length;
                }
                else if (used >= args.Length && parameter.IsOptional)
                {
                    call[parameter.Position] = parameter.DefaultValue;
                }
                else
                {
                    return null;
                }
            }
            return used == args.Length ? call : null;
        }

        public static object GetProperty(object target, string name)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value);
    }
}
