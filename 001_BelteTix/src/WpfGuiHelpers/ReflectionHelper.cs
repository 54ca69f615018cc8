using System.Reflection;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Late-bound access to public members of view models and dialogs that this assembly does not
    /// reference. A null object or a missing member reads as null and writes nothing.
    /// </summary>
    public static class ReflectionHelper
    {
        public static object Read(object obj, string memberName)
        {
            if (obj == null)
                return null;
            PropertyInfo property = obj.GetType().GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanRead)
                return property.GetValue(obj, null);
            FieldInfo field = obj.GetType().GetField(memberName, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
                return field.GetValue(obj);
            return null;
        }

        public static void Write(object obj, string memberName, object value)
        {
            if (obj == null)
                return;
            PropertyInfo property = obj.GetType().GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
            {
                property.SetValue(obj, value, null);
                return;
            }
            FieldInfo field = obj.GetType().GetField(memberName, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
                field.SetValue(obj, value);
        }

        /// <summary>
        /// Calls the public method of that name whose parameter count matches the packed arguments
        /// and returns its result (null for void or when there is no such method).
        /// </summary>
        public static object CallMemberFunctionWithPackedParams(object obj, string functionName, object[] args)
        {
            if (obj == null)
                return null;
            int argCount = (args != null) ? args.Length : 0;
            foreach (MethodInfo method in obj.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.Name == functionName && method.GetParameters().Length == argCount)
                    return method.Invoke(obj, args);
            }
            return null;
        }
    }
}
