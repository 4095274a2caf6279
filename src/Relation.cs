using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// The relations a filter offers between an output's value and the value the filter is given.
	/// </summary>
	[Flags]
	public enum Relation
	{
		EqualTo = 2,
		NotEqualTo = 4,
		LessThan = 8,
		LessThanOrEqualTo = 16,
		GreaterThan = 32,
		GreaterThanOrEqualTo = 64,
		Before = 128,
		After = 256,
		Contains = 512,
		DoesNotContain = 1024,
		StartsWith = 2048,
		EndsWith = 4096,
		Matches = 8192,
		DoesNotMatch = 16384
	}
}
