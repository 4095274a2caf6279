using System;
using System.Collections;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// A declared filter; each call returns the filter, so calls chain.
	/// </summary>
	public interface IPellelixFilter
	{
		IPellelixFilter WithDateTimeBrowser();

		IPellelixFilter WithBooleanBrowser();

		IPellelixFilter WithEnumBrowser(Type enumType);

		IPellelixFilter WithListBrowser(IEnumerable options);

		IPellelixFilter WithListBrowser(params object[] items);

		IPellelixFilter WithRelations(Relation relations);
	}
}
