using System.Collections;
using System.Collections.Generic;
using Pellelix.QuickIntegrationKit.Framework.Core;

namespace Pellelix.QuickIntegrationKit.Tests
{
	/// <summary>
	/// The host's part in a test: a request of string inputs, and a response that records each
	/// published value as "name=value", reading correlated values as a host does.
	/// </summary>
	public class RecordingRequest : IPellelixRequest
	{
		private readonly StandardInputCollection _inputs = new StandardInputCollection();

		public RecordingRequest(params string[] namesAndValues)
		{
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				_inputs.Add(namesAndValues[i], namesAndValues[i + 1]);
			}
		}

		public IInputCollection Inputs
		{
			get { return _inputs; }
		}
	}

	public class RecordingResponse : IPellelixResponse
	{
		public List<string> Published { get; } = new List<string>();

		public void Publish(object value)
		{
			QikFramework.MakePellelixObject(value).Execute(new RecordingRequest(), this);
		}

		public void Publish(string name, object value)
		{
			Published.Add(name + "=" + value);
		}

		public void PublishRange(IEnumerable values)
		{
			foreach (object value in values)
			{
				Publish(value);
			}
		}

		public void PublishRange(string name, IEnumerable values)
		{
			foreach (object value in values)
			{
				Publish(name, value);
			}
		}

		public IPellelixResponse WithFiltering()
		{
			return this;
		}
	}
}
