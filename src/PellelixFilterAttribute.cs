using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks a property as a filter. Options is a comma-separated list of the values offered.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PellelixFilterAttribute : Attribute
	{
		public string Name { get; set; }

		public string Options { get; set; } = String.Empty;

		public Relation Relations { get; set; }
	}
}
