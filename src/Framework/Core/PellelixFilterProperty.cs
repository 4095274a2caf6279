using System.Reflection;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	public class PellelixFilterProperty : PellelixBrowseableProperty
	{
		public PellelixFilterProperty(PropertyInfo property)
			: base(property)
		{
		}

		public Relation Relations { get; set; }

		public void DesignWith(IPellelixDesigner designer)
		{
			IPellelixFilter pellelixFilter = designer.AddFilter(Name).WithRelations(Relations);

			// As for inputs, a browser style can only be applied through the concrete builder.
			if (pellelixFilter is PellelixFilterBuilder)
			{
				(pellelixFilter as PellelixFilterBuilder).WithBrowser(_browserStyle);
			}

			if (_options.Count > 0)
			{
				pellelixFilter.WithListBrowser(_options);
			}
		}
	}
}
