namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// The inputs of one run, handed in by the host program that runs activities.
	/// </summary>
	public interface IPellelixRequest
	{
		IInputCollection Inputs { get; }
	}
}
