namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// An activity that declares its own inputs, outputs and filters and publishes its own outputs.
	/// </summary>
	public interface IPellelixObject
	{
		void Design(IPellelixDesigner designer);

		void Execute(IPellelixRequest request, IPellelixResponse response);
	}
}
