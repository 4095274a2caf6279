using System.Collections.Generic;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// A declared filter, as PellelixFilterBuilder writes it.
	/// </summary>
	public class PellelixFilter : PellelixDesignElement
	{
		public PellelixFilter(string name)
			: base(name)
		{
		}

		public BrowserStyle BrowserStyle { get; set; }

		public List<string> Options { get; } = new List<string>();

		public Relation Relations { get; set; }
	}
}
