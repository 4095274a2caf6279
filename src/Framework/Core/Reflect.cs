/*
 * Looks up attributes, methods and properties by an attribute's full type name rather than by a
 * Type object, and reads, writes and invokes members through reflection. Every attribute search
 * goes through HasAttribute, GetAttribute or GetAttributes. Each of these tests every attribute
 * with IsInstanceOfType, which compares full names along the base-type chain via InheritsFrom. The
 * member searches scan the array the runtime returns and either stop at the first match or collect
 * all matches, so "first" follows the runtime's member order. The property helpers return null or
 * do nothing when the object or property is missing, instead of throwing.
 */
namespace Pellelix.QuickIntegrationKit.Framework.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    public static class Reflect
    {
        #region Methods

        /// <summary>
        /// True for any object whose runtime type implements the non-generic ICollection, so arrays
        /// and List&lt;T&gt; count, while a type implementing only ICollection&lt;T&gt; does not.
        /// </summary>
        public static bool IsCollection(Object obj)
        {
            return (typeof(ICollection).IsAssignableFrom(obj.GetType()));
        }

        public static bool IsArray(Object obj)
        {
            return obj.GetType().IsArray;
        }

        /// <summary>
        /// For a generic type the first type argument is returned, so List&lt;int&gt; gives int and
        /// Dictionary&lt;string, int&gt; gives string. Otherwise the array element type is used, so
        /// int[] gives int, and a type that is neither gives null.
        /// </summary>
        public static Type ElementType(IEnumerable values)
        {
            Type valuesType = values.GetType();
            if (valuesType.IsGenericType)
                return valuesType.GetGenericArguments()[0];
            return valuesType.GetElementType();
        }

        /// <summary>
        /// Matching is by name string, so an attribute counts when its own full name or any base
        /// class's full name equals attributeName exactly, including case and namespace.
        /// </summary>
        public static bool HasAttribute(MemberInfo member, string attributeName, bool inherit)
        {
            foreach (Attribute attribute in member.GetCustomAttributes(inherit))
            {
                if (IsInstanceOfType(attribute, attributeName))
                {
                    return true;
                }
            }
            return false;
        }

        public static Attribute GetAttribute(MemberInfo member, string attributeName, bool inherit)
        {
            foreach (Attribute attribute in member.GetCustomAttributes(inherit))
            {
                if (IsInstanceOfType(attribute, attributeName))
                {
                    return attribute;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an empty list, never null, when nothing matches.
        /// </summary>
        public static IList<Attribute> GetAttributes(MemberInfo member, string attributeName, bool inherit)
        {
            IList<Attribute> attributeInstances = new List<Attribute>();
            foreach (Attribute attribute in member.GetCustomAttributes(inherit))
            {
                if (IsInstanceOfType(attribute, attributeName))
                {
                    attributeInstances.Add(attribute);
                }
            }
            return attributeInstances;
        }

        /// <summary>
        /// Only this overload honours bindingFlags; the overloads without it call GetMethods(),
        /// which covers public instance and static methods only.
        /// </summary>
        public static MethodInfo GetMethodWithAttribute(Type type, string attributeName, BindingFlags bindingFlags, bool inherit)
        {
            foreach (MethodInfo method in type.GetMethods(bindingFlags))
            {
                if (HasAttribute(method, attributeName, inherit))
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetMethodWithAttribute, but it gathers every public method that matches;
        /// the list is empty when none do.
        /// </summary>
        public static List<MethodInfo> GetMethodsWithAttribute(Type type, string attributeName, bool inherit)
        {
            List<MethodInfo> foundMethods = new List<MethodInfo>();

            foreach (MethodInfo method in type.GetMethods())
            {
                if (HasAttribute(method, attributeName, inherit))
                {
                    foundMethods.Add(method);
                }
            }
            return foundMethods;
        }

        public static MethodInfo GetMethodWithAttribute(Type type, string attributeName, bool inherit)
        {
            foreach (MethodInfo method in type.GetMethods())
            {
                if (HasAttribute(method, attributeName, inherit))
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks at public instance and static properties only, because GetProperties() is called
        /// without binding flags.
        /// </summary>
        public static List<PropertyInfo> GetPropertiesWithAttribute(Type type, string attributeName, bool inherit)
        {
            List<PropertyInfo> foundProperties = new List<PropertyInfo>();

            foreach (PropertyInfo property in type.GetProperties())
            {
                if (HasAttribute(property, attributeName, inherit))
                {
                    foundProperties.Add(property);
                }
            }
            return foundProperties;
        }

        public static PropertyInfo GetPropertyWithAttribute(Type type, string attributeName, bool inherit)
        {
            foreach (PropertyInfo property in type.GetProperties())
            {
                if (HasAttribute(property, attributeName, inherit))
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches inherited attributes too, then reads a public instance property of the found
        /// attribute; null comes back when no attribute matches, when the property is missing, or
        /// when it holds null.
        /// </summary>
        public static Object GetAttributePropertyValue(MemberInfo member, string attributeName, string propertyName)
        {
            Attribute attribute = GetAttribute(member, attributeName, true);
            if (attribute != null)
            {
                return GetPropertyValue(attribute, propertyName);
            }
            return null;
        }

        /// <summary>
        /// Type.GetMethod(string) throws AmbiguousMatchException when the name is overloaded, so
        /// this suits only uniquely named public methods.
        /// </summary>
        public static MethodInfo GetNamedMethod(Type type, string name)
        {
            return type.GetMethod(name);
        }

        public static PropertyInfo GetNamedProperty(Type type, string name, BindingFlags bindingFlags)
        {
            return type.GetProperty(name, bindingFlags);
        }

        public static PropertyInfo GetNamedProperty(Type type, string name)
        {
            return type.GetProperty(name);
        }

        /// <summary>
        /// Only public instance properties are read; a null object or an unknown name gives null
        /// rather than an exception.
        /// </summary>
        public static Object GetPropertyValue(Object obj, string name)
        {
            if (obj == null)
            {
                return null;
            }
            PropertyInfo property = GetNamedProperty(obj.GetType(), name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null)
            {
                return property.GetValue(obj, null);
            }
            return null;
        }

        public static void SetPropertyValue(Object obj, string propertyName, Object value)
        {
            if (obj == null)
            {
                return;
            }
            // Unlike GetPropertyValue, this lookup uses the default public binding, so a public
            // static property of that name can also be found and set.
            PropertyInfo property = GetNamedProperty(obj.GetType(), propertyName);
            if (property == null)
            {
                return;
            }
            SetPropertyValue(obj, property, value);
        }

        /// <summary>
        /// No null checks here; callers must pass a property that exists on obj's type.
        /// </summary>
        public static void SetPropertyValue(Object obj, PropertyInfo property, Object value)
        {
            property.SetValue(obj, value, null);
        }

        /// <summary>
        /// A null attribute yields false; otherwise the exact full name is tried first, then
        /// InheritsFrom walks the base classes.
        /// </summary>
        public static bool IsInstanceOfType(Attribute attribute, string typeName)
        {
            if (attribute == null)
            {
                return false;
            }
            Type attributeType = attribute.GetType();
            return (attributeType.FullName.Equals(typeName) ||
                InheritsFrom(attributeType, typeName));
        }

        public static bool InheritsFrom(Type type, string typeName)
        {
            // The walk starts at the type itself and stops before System.Object, so
            // "System.Object" never matches; for an attribute class the chain passes through
            // System.Attribute and then ends.
            for (Type currentType = type; currentType != typeof(System.Object); currentType = currentType.BaseType)
            {
                if (currentType.FullName.Equals(typeName))
                {
                    return true;
                }
            }
            return false;
        }

        public static void InvokeMethod(MethodInfo method, Object pellelixObject)
        {
            InvokeMethod(method, pellelixObject, null);
        }

        /// <summary>
        /// A null method is skipped silently; the two-argument overload passes a null argument
        /// array, which suits parameterless methods.
        /// </summary>
        public static void InvokeMethod(MethodInfo method, Object pellelixObject, params object[] args)
        {
            if (method != null)
            {
                method.Invoke(pellelixObject, args);
            }
        }

        #endregion
    }
}
