using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks a property as an output.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PellelixOutputAttribute : Attribute
	{
		public string Name { get; set; }

		public string Description { get; set; }
	}
}
