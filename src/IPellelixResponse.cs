using System.Collections;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// Receives the outputs of one run, handed in by the host program that runs activities. A value
	/// published without a name is correlated data, whose own outputs the host reads.
	/// </summary>
	public interface IPellelixResponse
	{
		void Publish(object value);

		void Publish(string name, object value);

		void PublishRange(IEnumerable values);

		void PublishRange(string name, IEnumerable values);

		/// <summary>
		/// The response that applies the activity's filters to what is published through it.
		/// </summary>
		IPellelixResponse WithFiltering();
	}
}
