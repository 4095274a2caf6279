using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks a public, void, parameterless method that runs after the inputs are set and before the
	/// outputs are read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class PellelixMethodAttribute : Attribute
	{
	}
}
