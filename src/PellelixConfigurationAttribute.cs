using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks the property that holds the activity's configuration, a [PellelixData] class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PellelixConfigurationAttribute : Attribute
	{
		public ConfigurationUsage Usage { get; set; } = ConfigurationUsage.Used;
	}
}
