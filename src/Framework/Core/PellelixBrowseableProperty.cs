using System;
using System.Collections.Generic;
using System.Reflection;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// A property offered with a browser: the browser comes from the property's type, and an enum
	/// offers its member names as options until the attribute gives others.
	/// </summary>
	public class PellelixBrowseableProperty : PellelixProperty
	{
		protected BrowserStyle _browserStyle;

		protected List<string> _options = new List<string>();

		public PellelixBrowseableProperty(PropertyInfo property)
			: base(property)
		{
			if (PropertyType == typeof(bool))
			{
				_browserStyle = BrowserStyle.Boolean;
			}
			else if (PropertyType == typeof(DateTime))
			{
				_browserStyle = BrowserStyle.DateTime;
			}
			else if (PropertyType.IsEnum)
			{
				_browserStyle = BrowserStyle.List;
				_options.AddRange(Enum.GetNames(PropertyType));
			}
			else
			{
				_browserStyle = BrowserStyle.None;
			}
		}

		public string[] Options
		{
			get { return _options.ToArray(); }
			set { _options = new List<string>(value); }
		}
	}
}
