using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// A declared output; each call returns the output, so calls chain.
	/// </summary>
	public interface IPellelixOutput
	{
		IPellelixOutput AsNumber();

		IPellelixOutput AsDateTime();

		IPellelixOutput AsString();

		IPellelixOutput WithDescription(String description);

		IPellelixFilter WithFilter(Relation relations);

		IPellelixFilter WithFilter();
	}
}
