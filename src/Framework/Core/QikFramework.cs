/*
 * Static factory and attribute reader that turns attribute-marked types and members into the
 * framework's wrapper objects. Attributes are found by the full type names held in the string
 * fields at the end, and their values are read by property name through Reflect.GetPropertyValue.
 * A host lists types with GetObjectTypes, which builds PellelixObjectType metadata for each type
 * carrying the object attribute, and turns each into a runnable object with
 * MakeInternalPellelixObject. The Make*Property methods build one wrapper per member and copy its
 * attribute values onto it.
 */
namespace Pellelix.QuickIntegrationKit.Framework.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// Browser kinds an input can be shown with; None is the default value, 0.
    /// </summary>
    public enum BrowserStyle
    {
        None,
        Boolean,
        Computer,
        DateTime,
        File,
        Folder,
        List
    }

    public interface IFilterOp
    {
        bool Match();
    }

    /// <summary>
    /// Adds SetConfiguration to the design and execute contract; PellelixObject and PellelixMonitor
    /// implement it.
    /// </summary>
    public interface IInternalPellelixObject : IPellelixObject
    {
        void SetConfiguration(IPellelixRequest request);
    }

    /// <summary>
    /// String is the default value, 0, and PellelixOutputProperty.GetOutputType maps anything that
    /// is neither numeric nor DateTime to it.
    /// </summary>
    public enum OutputType
    {
        String,
        Number,
        DateTime
    }

    public static class QikFramework
    {
        /// <summary>
        /// Casts the attribute's Usage value to ConfigurationUsage, so the attribute must expose
        /// that property.
        /// </summary>
        public static void ApplyPellelixConfigAttribute(PellelixConfigProperty property, Attribute attribute)
        {
            property.Usage = (ConfigurationUsage)Reflect.GetPropertyValue(attribute, "Usage");
        }

        /// <summary>
        /// Name and Options override the property only when given (non-empty). The password,
        /// optional and default values are always copied, replacing the constructor defaults.
        /// </summary>
        private static void ApplyPellelixInputAttribute(PellelixInputProperty property, Attribute attribute)
        {
            string name = GetName(attribute);
            if (!name.Equals(string.Empty))
            {
                property.Name = GetName(attribute);
            }
            string[] options = GetOptions(attribute);
            if (options.Length > 0)
            {
                property.Options = options;
            }
            property.PasswordProtected = GetPasswordProtected(attribute);
            property.Optional = GetOptional(attribute);
            property.DefaultValue = GetDefaultValue(attribute);
        }

        /// <summary>
        /// Same pattern for the object attribute: an empty name keeps the short type name, while
        /// the description, license key and both show flags are always overwritten.
        /// </summary>
        public static void ApplyPellelixObjectAttribute(PellelixObjectType objectType, Attribute attribute)
        {
            string name = GetName(attribute);
            if (!name.Equals(string.Empty))
            {
                objectType.Name = name;
            }
            objectType.Description = GetDescription(attribute);
            objectType.LicenseKey = GetLicenseKey(attribute);
            objectType.ShowFilters = ShowFilters(attribute);
            objectType.ShowInputs = ShowInputs(attribute);
        }

        public static void ApplyPellelixMonitorAttribute(PellelixObjectType objectType, Attribute attribute)
        {
            objectType.MonitorInterval = GetInterval(attribute);
        }

        public static void ApplyPellelixOutputAttribute(PellelixOutputProperty property, Attribute attribute)
        {
            string name = GetName(attribute);
            if (!name.Equals(string.Empty))
            {
                property.Name = GetName(attribute);
            }
            property.Description = GetDescription(attribute);
        }

        /// <summary>
        /// Each Make*Property method builds a new wrapper and applies the member's own attribute,
        /// read without inheritance. With no attribute, the wrapper keeps its constructor defaults.
        /// </summary>
        public static PellelixFilterProperty MakePellelixFilterProperty(PropertyInfo property)
        {
            PellelixFilterProperty filterProperty = new PellelixFilterProperty(property);
            Attribute attribute = Reflect.GetAttribute(property, PellelixFilterAttribute, false);
            if (attribute != null)
            {
                ApplyPellelixFilterAttribute(filterProperty, attribute);
            }
            return filterProperty;
        }

        /// <summary>
        /// Unlike input and output names, this name is trimmed first, so a name of only spaces
        /// keeps the property's own name.
        /// </summary>
        public static void ApplyPellelixFilterAttribute(PellelixFilterProperty property, Attribute attribute)
        {
            string name = GetName(attribute).Trim();
            if (name.Length > 0)
            {
                property.Name = name;
            }
            string[] options = GetOptions(attribute);
            if (options.Length > 0)
            {
                property.Options = options;
            }
            property.Relations = GetRelations(attribute);
        }

        public static Relation GetRelations(Attribute attribute)
        {
            return (Relation)Reflect.GetPropertyValue(attribute, "Relations");
        }

        /// <summary>
        /// Keeps the input order and includes only types whose own, non-inherited object attribute
        /// is present; all other types are skipped.
        /// </summary>
        public static IList<PellelixObjectType> GetObjectTypes(Type[] types)
        {
            List<PellelixObjectType> list = new List<PellelixObjectType>();
            foreach (Type type in types)
            {
                if (IsPellelixObject(type))
                {
                    list.Add(MakePellelixObjectType(type));
                }
            }
            return list;
        }

        public static bool IsDynamicObject(Type type)
        {
            return (type.GetInterface(PellelixObjectInterface) != null);
        }

        /// <summary>
        /// Takes the first public property carrying the configuration attribute, inherited ones
        /// included, in the order GetProperties returns them, which the runtime does not guarantee.
        /// Returns null when there is none.
        /// </summary>
        public static PellelixConfigProperty GetConfigProperty(Type type)
        {
            foreach (PropertyInfo info in type.GetProperties())
            {
                Attribute attribute = Reflect.GetAttribute(info, PellelixConfigAttribute, true);
                if (attribute != null)
                {
                    PellelixConfigProperty property = new PellelixConfigProperty(info);
                    ApplyPellelixConfigAttribute(property, attribute);
                    return property;
                }
            }
            return null;
        }

        public static PellelixConfigProperty MakePellelixConfigProperty(PropertyInfo property)
        {
            PellelixConfigProperty configProperty = new PellelixConfigProperty(property);
            Attribute attribute = Reflect.GetAttribute(property, PellelixConfigAttribute, false);
            if (attribute != null)
            {
                ApplyPellelixConfigAttribute(configProperty, attribute);
            }
            return configProperty;
        }

        public static PellelixOutputProperty MakePellelixOutputProperty(PropertyInfo property)
        {
            PellelixOutputProperty outputProperty = new PellelixOutputProperty(property);
            Attribute attribute = Reflect.GetAttribute(property, PellelixOutputAttribute, false);
            if (attribute != null)
            {
                ApplyPellelixOutputAttribute(outputProperty, attribute);
            }
            return outputProperty;
        }

        public static PellelixInputProperty MakePellelixInputProperty(PropertyInfo property)
        {
            PellelixInputProperty inputProperty = new PellelixInputProperty(property);
            Attribute attribute = Reflect.GetAttribute(property, PellelixInputAttribute, false);
            if (attribute != null)
            {
                ApplyPellelixInputAttribute(inputProperty, attribute);
            }
            return inputProperty;
        }

        public static PellelixObjectMethod MakePellelixObjectMethod(MethodInfo method)
        {
            return new PellelixObjectMethod(method);
        }

        /// <summary>
        /// No validation runs and no object attribute is applied; used for correlated data types.
        /// </summary>
        public static PellelixObject MakePellelixObject(Type type)
        {
            return new PellelixObject(type);
        }

        /// <summary>
        /// Builds metadata from the object's runtime type and validates it through the
        /// PellelixObject constructor, which throws InvalidServiceException if the type breaks any
        /// rule.
        /// </summary>
        public static PellelixObject MakePellelixObject(Object obj)
        {
            return new PellelixObject(obj, MakePellelixObjectType(obj.GetType()));
        }

        /// <summary>
        /// What a host calls for each type GetObjectTypes returns. Both are made with no instance,
        /// so the first Execute creates the object and sets its configuration and inputs.
        /// </summary>
        public static IInternalPellelixObject MakeInternalPellelixObject(PellelixObjectType objectType)
        {
            // Monitors wrap a PellelixObject in PellelixMonitor, so both paths validate in the
            // PellelixObject constructor.
            if (objectType.IsMonitor)
            {
                return new PellelixMonitor(null, objectType);
            }
            return new PellelixObject(null, objectType);
        }

        public static PellelixObjectType MakePellelixObjectType(Type type)
        {
            PellelixObjectType objectType = new PellelixObjectType(type);
            // The object marker is read with inheritance here, although IsPellelixObject checks
            // without it, so a subclass can get metadata without being listed by GetObjectTypes.
            Attribute attribute = Reflect.GetAttribute(type, PellelixObjectAttribute, true);
            if (attribute != null)
            {
                ApplyPellelixObjectAttribute(objectType, attribute);
            }
            // The monitor attribute is also read with inheritance, while IsMonitor checks without
            // it. A subclass can therefore carry an inherited interval yet be run as a plain
            // PellelixObject.
            attribute = Reflect.GetAttribute(type, PellelixMonitorAttribute, true);
            if (attribute != null)
            {
                ApplyPellelixMonitorAttribute(objectType, attribute);
            }
            return objectType;
        }

        /// <summary>
        /// Unlike PellelixObjectType.Methods, inherited method attributes are ignored here.
        /// </summary>
        public static IList<PellelixObjectMethod> GetPellelixObjectMethods(Type type)
        {
            IList<PellelixObjectMethod> methodList = new List<PellelixObjectMethod>();
            foreach (MethodInfo info in Reflect.GetMethodsWithAttribute(type, PellelixObjectMethodAttribute, false))
            {
                methodList.Add(new PellelixObjectMethod(info));
            }
            return methodList;
        }

        public static bool IsMonitor(Type type)
        {
            return Reflect.HasAttribute(type, PellelixMonitorAttribute, false);
        }

        public static bool IsPellelixObject(Type type)
        {
            return Reflect.HasAttribute(type, PellelixObjectAttribute, false);
        }

        public static bool IsPellelixObjectData(Type type)
        {
            return Reflect.HasAttribute(type, PellelixObjectDataAttribute, false);
        }

        /// <summary>
        /// A null object counts as not data.
        /// </summary>
        public static bool IsPellelixObjectData(Object obj)
        {
            return ((obj != null) && Reflect.HasAttribute(obj.GetType(), PellelixObjectDataAttribute, false));
        }

        /// <summary>
        /// GetDescription, GetName and GetLicenseKey turn a null or non-string value into an empty
        /// string, so callers never receive null.
        /// </summary>
        public static string GetDescription(Attribute attribute)
        {
            return (Reflect.GetPropertyValue(attribute, "Description") as string ?? string.Empty);
        }

        public static string GetName(Attribute attribute)
        {
            return (Reflect.GetPropertyValue(attribute, "Name") as string ?? string.Empty);
        }

        /// <summary>
        /// Converts the Default value with ToString, so a non-string default such as 5 becomes "5".
        /// </summary>
        public static string GetDefaultValue(Attribute attribute)
        {
            return Reflect.GetPropertyValue(attribute, "Default").ToString();
        }

        /// <summary>
        /// Boolean values are unboxed directly, so the attribute property must hold a bool.
        /// </summary>
        public static bool GetPasswordProtected(Attribute attribute)
        {
            return (bool)Reflect.GetPropertyValue(attribute, "PasswordProtected");
        }

        public static bool GetOptional(Attribute attribute)
        {
            return (bool)Reflect.GetPropertyValue(attribute, "Optional");
        }

        /// <summary>
        /// Splits on commas, drops empty pieces and trims each one. Example: "red, green,,blue "
        /// gives red, green and blue. A piece of only spaces survives the split and trims to an
        /// empty string.
        /// </summary>
        public static string[] GetOptions(Attribute attribute)
        {
            List<string> options = new List<string>();
            string choices = (string)Reflect.GetPropertyValue(attribute, "Options");
            foreach (String option in choices.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
               options.Add(option.Trim()); 
            }
            return options.ToArray();
        }

        public static string GetLicenseKey(Attribute attribute)
        {
            return (Reflect.GetPropertyValue(attribute, "LicenseKey") as string ?? string.Empty);
        }

        public static bool ShowFilters(Attribute attribute)
        {
            return (bool)Reflect.GetPropertyValue(attribute, "ShowFilters");
        }

        public static bool ShowInputs(Attribute attribute)
        {
            return (bool)Reflect.GetPropertyValue(attribute, "ShowInputs");
        }

        /// <summary>
        /// Convert.ToInt32 accepts any convertible number or numeric string. A null value becomes
        /// 0, which makes a monitor run without waiting.
        /// </summary>
        public static int GetInterval(Attribute attribute)
        {
            return Convert.ToInt32(Reflect.GetPropertyValue(attribute, "Interval"));
        }
        
        /// <summary>
        /// Reflect matches these full type names against attributes, so the marker attributes are
        /// identified by name rather than by type reference.
        /// </summary>
        public static readonly string PellelixObjectAttribute = typeof(PellelixObjectAttribute).FullName;

        public static readonly string PellelixMonitorAttribute = typeof(PellelixMonitorAttribute).FullName;

        public static readonly string PellelixInputAttribute = typeof(PellelixInputAttribute).FullName;

        public static readonly string PellelixOutputAttribute = typeof(PellelixOutputAttribute).FullName;

        /// <summary>
        /// Both this field and PellelixDataAttribute hold the same type name.
        /// </summary>
        public static readonly string PellelixObjectDataAttribute = typeof(PellelixDataAttribute).FullName;

        public static readonly string PellelixConfigAttribute = typeof(PellelixConfigurationAttribute).FullName;

        public static readonly string PellelixDataAttribute = typeof(PellelixDataAttribute).FullName;

        public static readonly string PellelixObjectMethodAttribute = typeof(PellelixMethodAttribute).FullName;

        /// <summary>
        /// Interface name that IsDynamicObject passes to Type.GetInterface.
        /// </summary>
        public static readonly string PellelixObjectInterface = typeof(IPellelixObject).FullName;

        public static readonly string PellelixFilterAttribute = typeof(PellelixFilterAttribute).FullName;

        public static readonly string DescriptionAttribute = typeof(DescriptionAttribute).FullName;

        /// <summary>
        /// Method names PellelixObjectType looks up for dynamic objects. PellelixObject calls
        /// Design with the designer and Execute with the request and response.
        /// </summary>
        public static readonly string PellelixDesignMethod = "Design";

        public static readonly string PellelixExecuteMethod = "Execute";
    }
}
