/*
 * Lets tests reach non-public members through reflection. Each helper looks the member up by name,
 * throws InvalidOperationException when the lookup returns null, and otherwise invokes the method
 * or reads or writes the field.
 */
using System;
using System.Reflection;

namespace TestUtility
{
    public static class Reflection
    {
        /// <summary>
        /// Invoke a non-public instance method
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public static object InvokePrivateInstanceMethod(object instance, string method, object[] args)
        {
            // The lookup uses the runtime type of instance, and a private member declared only on
            // a base class is not found there. A name with several matching overloads makes
            // GetMethod throw AmbiguousMatchException.
            var methodInfo = instance.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            if (methodInfo == null)
            {
                throw new InvalidOperationException("Method " + method + " not found");
            }

            // Exceptions thrown by the invoked method arrive wrapped in TargetInvocationException.
            // args must match the parameter list in count and type.
            return methodInfo.Invoke(instance, args);
        }

        /// <summary>
        /// Invoke a private static method
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public static void InvokePrivateStaticMethod(Type type, string method, object[] args)
        {
            var methodInfo = type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic);
            if (methodInfo == null)
            {
                throw new InvalidOperationException("Method " + method + " not found");
            }

            // Any return value of the static method is discarded.
            methodInfo.Invoke(null, args);
        }

        /// <summary>
        /// Get the value of a private instance field
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public static object GetPrivateFieldValue(object instance, string field)
        {
            var fieldInfo = instance.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo == null)
            {
                throw new InvalidOperationException("Field " + field + " not found");
            }

            return fieldInfo.GetValue(instance);
        }

        /// <summary>
        /// Set value of private instance field
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public static void SetPrivateFieldValue(object instance, string field, object value)
        {
            var fieldInfo = instance.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo == null)
            {
                throw new InvalidOperationException("Field " + field + " not found");
            }

            // value must be assignable to the field's type, or SetValue throws ArgumentException.
            fieldInfo.SetValue(instance, value);
        }
    }
}
