using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Marks an activity as a monitor, run at most once per Interval seconds.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PellelixMonitorAttribute : Attribute
	{
		public int Interval { get; set; }
	}
}
