using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks a class as an activity. An empty name keeps the class name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PellelixObjectAttribute : Attribute
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public string LicenseKey { get; set; }

		public bool ShowFilters { get; set; }

		public bool ShowInputs { get; set; }
	}
}
