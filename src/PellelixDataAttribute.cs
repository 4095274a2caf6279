using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks a class as data: a configuration object or a correlated output whose own outputs are
	/// published.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PellelixDataAttribute : Attribute
	{
	}
}
