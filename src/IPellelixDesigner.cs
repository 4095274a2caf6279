using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Receives the inputs, outputs, filters and correlated data types an activity declares.
	/// </summary>
	public interface IPellelixDesigner
	{
		IPellelixInput AddInput(string name);

		IPellelixOutput AddOutput(string name);

		IPellelixFilter AddFilter(string name);

		void AddCorellatedData(Type type);
	}
}
