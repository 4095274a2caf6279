using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks a property as an input. Options is a comma-separated list of the values offered.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PellelixInputAttribute : Attribute
	{
		public string Name { get; set; }

		public string Options { get; set; } = String.Empty;

		public bool PasswordProtected { get; set; }

		public bool Optional { get; set; }

		public object Default { get; set; } = String.Empty;
	}
}
