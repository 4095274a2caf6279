using System;
using System.Collections.Generic;
using System.Reflection;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// A marked property of an activity or data class. The name is the property's own until an
	/// attribute gives another.
	/// </summary>
	public class PellelixProperty
	{
		private readonly PropertyInfo _property;

		public PellelixProperty(PropertyInfo property)
		{
			_property = property;
			Name = property.Name;
		}

		public string Name { get; set; }

		public string PropertyName
		{
			get { return _property.Name; }
		}

		public Type PropertyType
		{
			get { return _property.PropertyType; }
		}

		/// <summary>
		/// An array or a generic IEnumerable; a string is not a collection of its characters.
		/// </summary>
		public bool IsCollection
		{
			get { return ElementType != null; }
		}

		/// <summary>
		/// The element type of a collection, else the property's type.
		/// </summary>
		public Type CoreType
		{
			get { return ElementType ?? PropertyType; }
		}

		public bool IsCorrelated
		{
			get { return Reflect.HasAttribute(CoreType, QikFramework.PellelixDataAttribute, true); }
		}

		private Type ElementType
		{
			get
			{
				Type type = PropertyType;
				if (type.IsArray)
				{
					return type.GetElementType();
				}
				if (type == typeof(string))
				{
					return null;
				}
				Type enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
					? type
					: type.GetInterface(typeof(IEnumerable<>).FullName);
				return enumerable == null ? null : enumerable.GetGenericArguments()[0];
			}
		}

		public object GetValue(object obj)
		{
			return _property.GetValue(obj, null);
		}

		public void SetValue(object obj, object value)
		{
			Reflect.SetPropertyValue(obj, _property, value);
		}
	}
}
