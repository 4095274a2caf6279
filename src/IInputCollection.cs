using System.Collections.Generic;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// The named inputs of a request.
	/// </summary>
	public interface IInputCollection
	{
		bool Contains(string name);

		IRuntimeValue this[string name] { get; }

		int Count { get; }

		IEnumerable<string> Names { get; }
	}
}
