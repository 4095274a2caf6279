using System.Reflection;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// The property that holds an activity's configuration, a [PellelixData] class whose inputs
	/// come from the request.
	/// </summary>
	public class PellelixConfigProperty : PellelixProperty
	{
		public PellelixConfigProperty(PropertyInfo property)
			: base(property)
		{
		}

		public ConfigurationUsage Usage { get; set; }

		public string ClassName
		{
			get { return PropertyType.FullName; }
		}

		public void SetValues(object instance, IPellelixRequest request)
		{
			object configuration = DomainManager.CreateInstance(PropertyType);
			foreach (var inputProperty in new PellelixObjectType(PropertyType).InputProperties)
			{
				QikFramework.MakePellelixInputProperty(inputProperty).ExecuteWith(configuration, request);
			}
			SetValue(instance, configuration);
		}
	}
}
