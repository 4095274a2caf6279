namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Whether an activity uses its configuration object.
	/// </summary>
	public enum ConfigurationUsage
	{
		NotUsed,
		Used
	}
}
