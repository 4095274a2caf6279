using System;
using System.ComponentModel;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	public static class ConversionManager
	{
		/// <summary>
		/// Converts an input's text to the given type through the type's own converter, culture-
		/// invariant; an enum is read by member name. Text that does not convert throws.
		/// </summary>
		public static object FromString(string value, Type type)
		{
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
		}
	}
}
